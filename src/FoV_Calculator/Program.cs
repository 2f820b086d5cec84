using System;
using System.Windows;
using LocalInfo;

namespace FoV_Calculator
{
    static class Program
    {
        /// <summary>
        /// The program's one LocalModelInfo: its region filters the camera list and its language
        /// picks the translations.
        /// </summary>
        internal static LocalModelInfo LocalInfo = new LocalModelInfo();

        [STAThread]
        static void Main()
        {
            new Application().Run(new FisheyeCalculator(true));
        }
    }
}
