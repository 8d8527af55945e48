/*
 * Holds one shared table of the "program is already running" message, one text per LanguageType,
 * and fills it the first time AlreadyInUse is read.
 */
namespace Elmebex.Wacs.Common.Controls.MessageBox
{
    using System.Collections.Generic;


    using Elmebex.Wacs.Common.Util.Localization;

    public class LanguageDictionary
    {
        /// <summary>
        /// Starts empty and is shared by all callers; only the AlreadyInUse getter fills it.
        /// </summary>
        private static Dictionary<LanguageType, string> alreadyInUse = new Dictionary<LanguageType,string>();
        public static Dictionary<LanguageType, string> AlreadyInUse
        {
            get
            {
                // The fifteen entries are added only while the table is empty, so a cleared table
                // is refilled on the next read, but one holding any entry is left as it is.
                if(alreadyInUse.Count == 0)
                {
                    alreadyInUse.Add(LanguageType.Korean, "프로그램이 이미 실행 중 입니다.");
                    alreadyInUse.Add(LanguageType.English, "Program is already in use.");
                    alreadyInUse.Add(LanguageType.Spanish, "Programa en uso.");
                    alreadyInUse.Add(LanguageType.Finnish, "Ohjelma on jo käytössä.");
                    alreadyInUse.Add(LanguageType.Poland, "Program jest już uruchomiony.");
                    alreadyInUse.Add(LanguageType.France, "Le programme est en cours d'utilisation.");
                    alreadyInUse.Add(LanguageType.Italien, "Il programma è già in uso.");
                    alreadyInUse.Add(LanguageType.Germany, "Das Programm wird bereits ausgeführt.");
                    alreadyInUse.Add(LanguageType.Turkish, "Program zaten kullanılıyor.");
                    alreadyInUse.Add(LanguageType.Czech, "Program se již používá.");
                    alreadyInUse.Add(LanguageType.Arabic, "البرنامج مستخدم بالفعل.");
                    alreadyInUse.Add(LanguageType.Portuguese, "Programa em uso.");
                    alreadyInUse.Add(LanguageType.Russian, "Программа уже выполняется.");
                    alreadyInUse.Add(LanguageType.ChineseSimplified, "程序已在使用中。");
                    alreadyInUse.Add(LanguageType.Taiwan, "程式已在使用中。");
                }
                // Returns the shared instance itself, so a caller's changes are seen by every
                // later reader.
                return alreadyInUse;
            }
        }
    }

}
