// Stand-in for the ATS SecurePost payment UI, a COM server with a card reader and a payment
// service behind it, none of which can be had here. No card is read, so every form is declined
// and nothing is ever paid; settings are kept for this process only; no update is ever offered.
using System;

namespace ATSSecurePostUILib
{
    public class ATSSecurePostUI
    {
        /// <summary>
        /// One set of settings for the whole process, as the real UI keeps one for the machine.
        /// </summary>
        static string settings = "";

        public string ShowCreditCardForm(string parameters)
        {
            const string key = "/Amount:";
            var amount = "";
            var start = parameters.IndexOf(key, StringComparison.Ordinal);
            if (start != -1)
            {
                start += key.Length;
                var end = parameters.IndexOf('/', start);
                amount = end == -1 ? parameters.Substring(start) : parameters.Substring(start, end - start);
            }
            return "RESULT=Declined\r\nAMOUNT=" + amount + "\r\nDETAIL=No card reader";
        }

        public string ShowConfigDialog(string parameters)
        {
            settings = parameters;
            return parameters;
        }

        public void ShowConfigDialog()
        {
            Console.WriteLine("Configuration: " + settings);
        }

        public string CheckForUpdate()
        {
            return "UPDATEAVAILABLE=0\r\nVERSION=" + typeof(ATSSecurePostUI).Assembly.GetName().Version;
        }

        public string CheckForUpdates(bool install)
        {
            return CheckForUpdate() + "\r\nINSTALLED=0";
        }
    }
}
