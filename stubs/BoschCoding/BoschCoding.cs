// Stand-in for BoschCoding, the outside library that reads and writes Bosch injector correction
// codes; its coding algorithm can't be had here and is not rebuilt. Only what
// src/ZALVOTRA/FormTestIniettore.cs, .TestListButtons.cs and .CodeGeneration.cs call. It keeps the code given to
// SetCode and the fields given to SetData (and the K coefficient given to CreateInstance, as
// "(K)Coding Version") and gives them back through GetCode and GetData. Every non-empty code is
// Valid, every field value lies within GetMinValue..GetMaxValue, and the quantisation is 1.
using System.Collections.Generic;

namespace BoschCoding
{
    public enum EnteredCodeInfo { Valid, Invalid }

    public static class BoschCoding
    {
        public static BoschCode CreateInstance(string codeType, int kCoefficient)
        {
            return new BoschCode(kCoefficient);
        }
    }

    public class BoschCode
    {
        private readonly int kCoefficient;
        private readonly Dictionary<string, int> fields = new Dictionary<string, int>();
        private string code = "";

        internal BoschCode(int kCoefficient)
        {
            this.kCoefficient = kCoefficient;
            ResetFields();
        }

        public double Quantisation { get { return 1; } }

        public void ResetFields()
        {
            code = "";
            fields.Clear();
            fields["(K)Coding Version"] = kCoefficient;
        }

        public EnteredCodeInfo SetCode(string code)
        {
            this.code = code ?? "";
            return this.code.Length > 0 ? EnteredCodeInfo.Valid : EnteredCodeInfo.Invalid;
        }

        public string GetCode()
        {
            return code;
        }

        public void SetData(string name, int value)
        {
            fields[name] = value;
        }

        public int GetData(string name)
        {
            int value;
            fields.TryGetValue(name, out value);
            return value;
        }

        public int GetMinValue(string name)
        {
            return int.MinValue;
        }

        public int GetMaxValue(string name)
        {
            return int.MaxValue;
        }
    }
}
