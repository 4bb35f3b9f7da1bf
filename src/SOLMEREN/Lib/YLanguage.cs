/*
 * Loads a translation table for the current language and looks strings up in it. The Singleton
 * constructor fills the static table from a JSON object resource named after
 * LanguageSetting.Language. Translate and Format are static and return text unchanged when no
 * entry exists, including before that constructor has run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Lib {
    using BYLog = SOLMEREN.Lib.YLog;
    using System;
    using LitJson;

    public class YLanguage : Singleton<YLanguage> {

        private static Dictionary<string, string> LanguageTable = new Dictionary<string, string>();

        public YLanguage() {
            DateTime endTime1 = System.DateTime.Now;

            // If the resource is missing, the table is left as it was and not cleared.
            var textAsset = (TextAsset)Resources.Load("Language/" + LanguageSetting.Language);
            if (textAsset == null) {
                Debug.LogError("无对应语言包,将使用系统默认语言!");
            } else {
                LanguageTable.Clear();
                JsonData data = JsonMapper.ToObject(textAsset.text);
                var dict = data as System.Collections.IDictionary;
                foreach (var key in dict.Keys) {
                    string value = dict[key].ToString();
                    value.Trim();
                    // Empty values and #N/A cells are skipped, so those keys fall back to the
                    // source text; literal \n sequences in keys and values become real newlines.
                    if (value.Length == 0 || value == "#N/A")
                        continue;
                    LanguageTable[key.ToString().Replace("\\n", "\n")] = value.Replace("\\n", "\n");
                }
            }
            DateTime endTime2 = System.DateTime.Now;
            System.TimeSpan sp = endTime2.Subtract(endTime1);
            BYLog.Log(string.Format("语言包加载完毕完毕！总共花费{0}秒", sp.TotalSeconds));
        }

        //翻译
        public static string Translate(string str) {
            if (LanguageTable.ContainsKey(str)) {
                str = LanguageTable[str];
            }

            return str;
        }

        //参数格式化，参数同样翻译
        public static string Format(string format, params object[] args) {
            format = Translate(format);

            string[] cfg = new string[args.Length];

            for (int i = 0; i < args.Length; i++) {
                // A null argument stays null in cfg, and string.Format prints it as empty.
                if (args[i] == null) {
                    continue;
                }
                cfg[i] = Translate(args[i].ToString());
            }
            return string.Format(format, cfg);
        }
    }
}
