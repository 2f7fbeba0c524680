// Stand-in for I2 Localization: the text of a term from <root>/I2Languages.json (an object of
// term -> text; root as for Resources), or the term itself when it has none.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        internal static Dictionary<string, string> terms;

        public static string Get(string Term)
        {
            lock (typeof(ScriptLocalization))
            {
                if (terms == null)
                {
                    string file = Path.Combine(UnityEngine.Resources.Root, "I2Languages.json");
                    terms = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return Term != null && terms.TryGetValue(Term, out string text) ? text : Term;
            }
        }
    }
}
