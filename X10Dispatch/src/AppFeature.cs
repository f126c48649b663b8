/*
 * Pairs a feature name with an integer command ID for display.
 */
using System;

namespace X10Dispatch
{
    public class AppFeature
    {
        public string FeatureName { get; set; }
        public Int32 CommandID { get; set; }
        public AppFeature() { }
        public AppFeature(string _FeatureName, Int32 _CommandID)
        {
            this.FeatureName = _FeatureName;
            this.CommandID = _CommandID;
        }
        public override string ToString()
        {
            // Only an exact empty name gives an empty string; otherwise the text reads "name :
            // id", e.g. "Lamp : 3".
            if (this.FeatureName == "") return "";
            else return this.FeatureName + " : " + this.CommandID.ToString();
        }
    }
}
