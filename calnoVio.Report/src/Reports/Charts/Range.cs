/*
 * Tracks the smallest and largest finite value of one or more data sets so charts can scale their
 * axes. The list constructor and the list overload of Merge skip NaN and infinite entries. Both
 * Merge overloads widen the range in place and return the same object, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace calnoVio.Report.Reports.Charts
{
    public class Range
    {
        #region  Class Member Declarations

        public double Min { get; private set; }
        public double Max { get; private set; }

        /// <summary>
        /// Zero when IsSingleData is true, and negative for a default-constructed range that
        /// nothing has been merged into.
        /// </summary>
        public double Span
        {
            get { return Max - Min; }
        }
        public bool IsSingleData
        {
            get
            {
                return Min == Max;
            }
        }
        #endregion

        #region   Constructors

        /// <summary>
        /// Starts inverted, with Min at the largest double and Max at the most negative one, so the
        /// first finite value merged in replaces both. NotValid is false in this state because both
        /// bounds are finite.
        /// </summary>
        public Range()
        {
            this.Min = Double.MaxValue;
            this.Max = Double.MinValue;
        }

        public Range(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// Throws for a null or empty list, and again when no entry is finite. Example: {3, NaN, 1,
        /// 5} keeps 3, 1 and 5, giving Min 1 and Max 5. The caller's list is left unchanged,
        /// because filtering builds a new list.
        /// </summary>
        public Range(List<double> data)
        {
            if (data == null || data.Count == 0)
            {
                throw new ApplicationException("Invalid data!");
            }

            data = ClearList(data);
            if (data.Count == 0)
            {
                throw new ApplicationException("Invalid data!");
            }

            this.Min = data[0];
            this.Max = data[0];

            for (int i = 1; i < data.Count; i++)
            {
                var d = data[i];
                
                if (d < Min)
                {
                    Min = d;
                }
                
                if (d > Max)
                {
                    Max = d;
                }
            }
        }
        #endregion

        #region  Class Behavior Definitions

        /// <summary>
        /// Widens the range with each finite entry; null, empty or all non-finite input leaves it
        /// unchanged.
        /// </summary>
        public Range Merge(List<double> data)
        {
            if (data != null && data.Count > 0)
            {

                for (int i = 0; i < data.Count; i++)
                {
                    var d = data[i];
                    if (DataValid(d))
                    {
                        if (d < Min)
                        {
                            Min = d;
                        }
                        if (d > Max)
                        {
                            Max = d;
                        }
                    }
                }


                data = ClearList(data);
                if (data.Count > 0)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        var d = data[i];
                        if (d < Min)
                        {
                            Min = d;
                        }
                        if (d > Max)
                        {
                            Max = d;
                        }
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Throws if other has a NaN or infinite bound; otherwise keeps the lower Min and the
        /// higher Max, changing this instance.
        /// </summary>
        public Range Merge(Range other)
        {
            if (other.NotValid)
            {
                throw new ApplicationException("From Range.Merge(Range): Range is not valid!");
            }

            if (this.Min > other.Min)
            {
                this.Min = other.Min;
            }

            if (this.Max < other.Max)
            {
                this.Max = other.Max;
            }

            return this;
        }

        /// <summary>
        /// True when either bound is NaN or infinite; the list constructor cannot produce this, but
        /// Range(min, max) can.
        /// </summary>
        public bool NotValid
        {
            get
            {
                if (Double.IsNaN(this.Min))
                {
                    return true;
                }

                if (Double.IsNaN(this.Max))
                {
                    return true;
                }
                if (Double.IsInfinity(this.Min))
                {
                    return true;
                }

                if (Double.IsInfinity(this.Max))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns a new list that holds only the finite entries, in their original order.
        /// </summary>
        private List<double> ClearList(List<double> list)
        {
            List<double> newList = new List<double>(list.Count());
            
            foreach (var item in list)
            {
                if (DataValid(item))
                {
                    newList.Add(item);
                }
            }

            return newList;
        }

        private bool DataValid(double d)
        {
            if (Double.IsNaN(d))
            {
                return false;
            }

            if (Double.IsInfinity(d))
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
