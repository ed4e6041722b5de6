/*
 * An IPipingElement that carries only a name and a type. All of its geometry, fitting and
 * flow-area members throw NotSupportedException, so Name and Type are the only members that can be
 * read from it.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.PidElements
{
    public class SimpleElement : IPipingElement
    {
        /// <summary>
        /// Name and Type are set once here and cannot be changed afterwards, because their setters
        /// are private.
        /// </summary>
        public SimpleElement(string name,string type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }

        /// <summary>
        /// From here to the end, every member throws when read, including Length, Roughness and
        /// MinFlowArea. Code that reads dimensions through IPipingElement therefore fails on this
        /// class instead of getting a zero or empty value.
        /// </summary>
        public int Edit => throw new NotSupportedException();

        public string Npsi => throw new NotSupportedException();

        public string Schdi => throw new NotSupportedException();

        public double IDi => throw new NotSupportedException();

        public double ODi => throw new NotSupportedException();

        public double Areai => throw new NotSupportedException();

        public double WallThicknessi => throw new NotSupportedException();

        public string Npso => throw new NotSupportedException();

        public string Schdo => throw new NotSupportedException();

        public double IDo => throw new NotSupportedException();

        public double ODo => throw new NotSupportedException();

        public double Areao => throw new NotSupportedException();

        public double WallThicknesso => throw new NotSupportedException();

        public Quantity Length => throw new NotSupportedException();

        public double Angle => throw new NotSupportedException();

        public Quantity Roughness => throw new NotSupportedException();

        public List<double> NumberOfFittings => throw new NotSupportedException();

        public double MinFlowArea => throw new NotSupportedException();
    }
}
