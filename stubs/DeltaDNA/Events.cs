// Stand-in for the deltaDNA SDK's event builders (GameEvent, Engagement, Params, Product; analytics): plain holders
// of the names and values the program adds, so the recorded events can be read back.
using System.Collections.Generic;

namespace DeltaDNA
{
    public class GameEvent
    {
        public readonly string Name;
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public GameEvent(string name) { Name = name; }

        public GameEvent AddParam(string key, object value) { Values[key] = value; return this; }
    }

    public class Engagement
    {
        public readonly string DecisionPoint;
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Engagement(string decisionPoint) { DecisionPoint = decisionPoint; }

        public Engagement AddParam(string key, object value) { Values[key] = value; return this; }
    }

    public class Params
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Params AddParam(string key, object value) { Values[key] = value; return this; }
    }

    public class Product
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Product AddVirtualCurrency(string name, string type, int amount)
        {
            List("virtualCurrencies").Add(new Dictionary<string, object> { { "virtualCurrency", new Dictionary<string, object> {
                { "virtualCurrencyName", name }, { "virtualCurrencyType", type }, { "virtualCurrencyAmount", amount } } } });
            return this;
        }

        public Product AddItem(string name, string type, int amount)
        {
            List("items").Add(new Dictionary<string, object> { { "item", new Dictionary<string, object> {
                { "itemName", name }, { "itemType", type }, { "itemAmount", amount } } } });
            return this;
        }

        public Product SetRealCurrency(string type, int amount)
        {
            Values["realCurrency"] = new Dictionary<string, object> { { "realCurrencyType", type }, { "realCurrencyAmount", amount } };
            return this;
        }

        // An amount in the currency's minor units (ISO 4217 exponent): 1.99 USD -> 199, 120 JPY -> 120.
        public static int ConvertCurrency(string code, decimal value)
        {
            int exponent = 2;
            switch ((code ?? "").ToUpperInvariant())
            {
                case "BIF": case "CLP": case "DJF": case "GNF": case "ISK": case "JPY": case "KMF": case "KRW": case "PYG":
                case "RWF": case "UGX": case "UYI": case "VND": case "VUV": case "XAF": case "XOF": case "XPF":
                    exponent = 0; break;
                case "BHD": case "IQD": case "JOD": case "KWD": case "LYD": case "OMR": case "TND":
                    exponent = 3; break;
            }
            for (int i = 0; i < exponent; i++) value *= 10;
            return (int)decimal.Round(value, 0, System.MidpointRounding.AwayFromZero);
        }

        List<object> List(string key)
        {
            if (!Values.TryGetValue(key, out object list)) Values[key] = list = new List<object>();
            return (List<object>)list;
        }
    }
}
