/*
 * Read-only model of a chemical reaction table, keyed "react" in the "props" unit system. Two
 * scalar counts, read from the keys n and Jr, sit beside three integer lists and seven double
 * lists that describe each reaction step. Every value is read through a plain ScAttribute, so no
 * unit conversion is declared for any of them, unlike the Quantity fields in the criteria models.
 */
using System.Collections.Generic;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// 化学物質の反応逐次反応テーブルのOBJモデル
    /// </summary>
    public class Reaction : ReadonlyObject
    {
        /// <summary>単位系</summary>
        public const string modelUnitSystem = "props";

        /// <summary>
        /// この属性が属する単位系を返す。
        /// </summary>
        public string theUnitSystem()
        {
            // Returns the class constant, so every instance reports "props" whatever name it was
            // built with.
            return modelUnitSystem;
        }

        /// <summary>
        /// The name argument goes to the base together with true. The class sets no defaults, so
        /// each list property is null until something assigns it.
        /// </summary>
        public Reaction(string name) : base(name, true)
        {
        }

        public override string Key
		{
            get { return "react"; }
        }

        /// <summary>説明</summary>
        [ScAttribute("Desc")]
        public string Desc { get; set; }

        /// <summary>物質番号（ユーザー登録順）</summary>
        [ScAttribute("n")]
        public int ReactionC { get; set; }

        /// <summary>物質数</summary>
        [ScAttribute("Jr")]
        public int NumberOfReactions { get; set; }

        /// <summary>物質番号</summary>
        [ScAttribute("id")]
        public List<int> ReactionCID { get; set; }

        /// <summary>逐次反応フラグ</summary>
        [ScAttribute("Rev")]
        public List<int> ReactionRev { get; set; }

        /// <summary>ステップ１の反応物質番号</summary>
        [ScAttribute("Et")]
        public List<int> ReactionEt { get; set; }

        /// <summary>頻度因子</summary>
        [ScAttribute("Aa")]
        public List<double> ReactionAa { get; set; }

        /// <summary>活性化エネルギー</summary>
        [ScAttribute("Ea")]
        public List<double> ReactionEa { get; set; }

        /// <summary>反応次数</summary>
        [ScAttribute("Eb")]
        public List<double> ReactionEb { get; set; }

        /// <summary>自発発火エネルギー</summary>
        [ScAttribute("Ec")]
        public List<double> ReactionEc { get; set; }

        /// <summary>反応熱</summary>
        [ScAttribute("Ed")]
        public List<double> ReactionEd { get; set; }

        /// <summary>ステップ２の生成物質の生成割合</summary>
        [ScAttribute("Ep")]
        public List<double> ReactionEp { get; set; }

        /// <summary>消費質量割合</summary>
        [ScAttribute("Elim")]
        public List<double> ReactionElim { get; set; }

    }
}
