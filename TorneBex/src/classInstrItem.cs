/*
 * One item of the microplate reader: its ID and name, the positive, weak positive and cutoff
 * formulas and the positive and negative ranges from ZL_ZALNORENItemParameter, and its row index.
 */
namespace TorneBex {
    public class classInstrItem {
        public string FID { get; set; }
        public string FName { get; set; }
        public string FTestWaveLength { get; set; }
        public string FRefWaveLength { get; set; }
        public string FPositiveFormula { get; set; }
        public string FWeakPositiveFormula { get; set; }
        public string FEffective { get; set; }
        public string FCutoffFormula { get; set; }
        public string FPositiveLow { get; set; }
        public string FPositiveHigh { get; set; }
        public string FNegativeLow { get; set; }
        public string FNegativeHigh { get; set; }
        public string FItemProperty { get; set; }
        public string FMoveType { get; set; }
        public string FTestType { get; set; }
        public string FZBFrequency { get; set; }
        public string FNullType { get; set; }
        public string FZBTime { get; set; }
        public string FTemplate { get; set; }
        public string FInType { get; set; }
        public string FReagent { get; set; }
        public int WhichRow { get; set; }
    }
}
