/*
 * Read-only model for a noise criterion, registered under the key "noise" and tied to the "props"
 * unit system. Each value is bound through an ScAttribute key. Only ReceptorElevation uses
 * ScQuantityAttribute with UnitConverter.LENGTH, so it is held as a Quantity while the other
 * numbers stay plain int or double. dBCount and dBList are separate members, and nothing in this
 * class keeps the count equal to the list length.
 */
using System.Collections.Generic;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// NoiseCriteria
    /// </summary>
    public class NoiseCriteria : ReadonlyObject
    {
        /// <summary>単位系</summary>
        private const string modelUnitSystem = "props";

        /// <summary>
        /// The second base argument is fixed at true, the same value the other criteria
        /// constructors and the Reaction constructor pass.
        /// </summary>
        public NoiseCriteria(string name) : base(name, true)
        {
        }
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key
        {
            get { return "noise"; }
        }
        /// <summary>背景音圧レベル</summary>
        [ScAttribute("BackdB")]
        public int BackdB { get; set; }
        /// <summary>説明</summary>
        [ScAttribute("Desc")]
        public string Desc { get; set; }
        /// <summary>人体識の錯乱および失神を起こしうる音圧レベルのフレネル数評価きじゅん</summary>
        [ScAttribute("Eta")]
        public int Eta { get; set; }
        /// <summary>波長/音源サイズ</summary>
        [ScAttribute("FreqW")]
        public int FreqW { get; set; }
        /// <summary>名称</summary>
        [ScAttribute ("Name")]
        public string Name { get; set; }
        /// <summary>音圧レベル配列の要素数</summary>
        [ScAttribute ("ndB")]
        public int dBCount { get; set; }
        /// <summary>対象の高さ</summary>
        [ScQuantityAttribute("Z", UnitType = UnitConverter.LENGTH)]
        public Quantity ReceptorElevation { get; set; }
        /// <summary>音圧レベルの配列</summary>
        [ScAttribute("dB")]
        public List<double> dBList { get; set; }
    }
}
