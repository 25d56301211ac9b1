// Stand-in for the IXVEVO Support Framework: the language and launch helpers.
using System.Diagnostics;
using System.Globalization;

namespace IXVEVO.SupportFramework.HPSFCustomResource
{
    public class HPSACustomResourceFuncLib
    {
        /// <summary>
        /// Two-letter code of the user interface's language, as the translation file names it
        /// </summary>
        public string getLanguage()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        public void launchMoreInfo()
        {
            Process.Start("http://support.example/networkcheck/moreinfo.html");
        }

        public void launchInformationCollected()
        {
            Process.Start("http://support.example/networkcheck/informationcollected.html");
        }
    }
}
