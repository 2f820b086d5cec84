/*
 * Decides whether a camera model is enabled by looking it up in a local SQLite database under the
 * common documents folder. The constructor first reads a one-line config.txt for the language and
 * server names, writing a default file when it is missing or empty. It then maps the server name
 * to a database file and test-opens it. Lookups are turned on only by a successful test open;
 * until then, and whenever a lookup throws, IsModelInfo answers true. One connection is kept as a
 * field and is opened and closed around each query.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Windows;

namespace LocalInfo
{
    class LocalModelInfo
    {
        SQLiteConnection sqlite_conn;
        SQLiteCommand    sqlite_cmd;
        SQLiteDataReader sqlite_datareader;
        
        /// <summary>
        /// Set only by SQLite_DB_Open after a successful open; while false, IsModelInfo skips the
        /// database and returns true.
        /// </summary>
        bool isLocal = false;
        
        Language language = Language.LANGUAGE_KOREA;
        SalesLocation saleslocation = SalesLocation.SALES_HQ;
        // 기본 dll 참조 경로
        string rootfolder = "";

        // config 정보 
        // webservice로 TOOLS가 추가되면서 Region 정보를 가지고 DB 파일명을 결정
        public string LocalizeLanguage = "English";
        /// <summary>
        /// Server name from config.txt, which ToFilename turns into the database file, for example
        /// "STA" into modelinfo_sta.db.
        /// </summary>
        public string LocalizeDB = "HQ";

        public LocalModelInfo()
        {
            rootfolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            // The path ends in a backslash, so config.txt and the database file name are appended
            // to it directly.
            rootfolder += "\\Quavilor\\tools\\";
            System.Diagnostics.Debug.Print("[Debug] " + rootfolder);

            // Must run before the database is opened, because it may replace LocalizeDB with the
            // server named in config.txt.
            ReadLocalizeConfig();
            SQLite_DB_Open(rootfolder + ToFilename(LocalizeDB));
        }

        public bool IsModelInfo(string model)
        {
            // DLL 
            if (isLocal == false)
            {
                return true;
            }

            bool ret = false;

            try
            {
                // SELECT, INSERT, DELETE, UPDATE
                using (sqlite_cmd = sqlite_conn.CreateCommand())
                {
                    sqlite_cmd.CommandText = "SELECT Model, Use FROM device where model=@model";
                    // The model is passed as a parameter, with null sent as an empty string, so it
                    // never becomes part of the SQL text.
                    sqlite_cmd.Parameters.AddWithValue("@model", model ?? "");

                    sqlite_conn.Open();
                    // Only the first matching row is read. If none matches, ret stays false and
                    // the model counts as not in use.
                    using (sqlite_datareader = sqlite_cmd.ExecuteReader())
                        if (sqlite_datareader.Read())
                        {
                            // Success
                            // Value 
                            ret = (bool)sqlite_datareader["Use"];
                            // The Use column is cast straight to bool, so a stored value of
                            // another type throws and lands in the catch.
                            System.Diagnostics.Debug.Print("[INFO] Model = " + model + " : Use = " + ret.ToString());
                        }

                    sqlite_conn.Close();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                return true;// LocalModelkInfo DB가 처리 불가능한 모델은 시스템에 적용
            }
            finally
            {
                // Runs after both the normal path and the catch's return, so the connection ends
                // closed either way.
                sqlite_conn.Close();
            }

           
            return ret;
        }

        /// <summary>
        /// Maps a Language to a display name; values outside the four cases fall back to "English".
        /// </summary>
        public string ToLanguageString(Language lang)
        {
            string str = "";

            switch (lang)
            {
                case Language.LANGUAGE_KOREA:
                    str = "Korea";
                    break;
                case Language.LANGUAGE_ENGLISH:
                    str = "English";
                    break;
                case Language.LANGUAGE_CHAINESE:
                    str = "Chaina";
                    break;
                case Language.LANGUAGE_JAPANESE:
                    str = "Japan";
                    break;
                default:
                    str = "English";
                    break;
            }

            return str;
        }

        private void ReadLocalizeConfig()
        {
            string configPath = rootfolder + "config.txt";

            System.Diagnostics.Debug.Print("[Debug] " + rootfolder);
            FileInfo configInfo = new FileInfo(configPath);
            if (configInfo.Exists)
            {
                StreamReader readFile = new StreamReader(configPath, System.Text.Encoding.UTF8);
                // Only the first line of the file is read.
                string line = readFile.ReadLine();
                readFile.Close();

                // ReadLine returns null only for an empty file, which then gets the default line.
                // A blank first line is not null and goes on to the split.
                if (line != null)
                {
                    char[] delimiterChars = { ',', ':' };
                    // Splitting on both ',' and ':' turns "Language:English,Server:HQ" into four
                    // parts: index 1 is the language and index 3 the server. The line must yield
                    // at least four parts or the indexing throws. Spaces are kept, so "Server: HQ"
                    // gives " HQ", which ToFilename sends to the HQ default.
                    string[] strArray = line.Split(delimiterChars);

                    LocalizeLanguage = strArray[1];
                    LocalizeDB = strArray[3];
                }
                else
                {
                    WriteConfigFile();
                }
            }
            else
            {
                WriteConfigFile();
            }


        }

        /// <summary>
        /// Reads the whole config file in 255-byte chunks decoded as UTF-8, then cuts it at the
        /// first comma into a local. With no comma, IndexOf gives -1, Substring throws and the
        /// catch prints the exception.
        /// </summary>
        private void ReadConfigFile()
        {
            try
            {
                byte[] bytes = new byte[255];

                string line = "";
                FileStream fs = File.OpenRead(rootfolder + "config.txt");
                UTF8Encoding temp = new UTF8Encoding(true);
                int readLen = 0;
                while ((readLen = fs.Read(bytes, 0, bytes.Length)) > 0)
                {
                    line += temp.GetString(bytes, 0, readLen);
                }

                int lineLen = line.IndexOf(',');
                string tmp = line.Substring(0, lineLen);

                fs.Close();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.ToString());
            }
        }

        private void WriteConfigFile()
        {
            try
            {
                string configPath = rootfolder + "config.txt";
                
                // With the default fields this writes "Language:English,Server:HQ", the format
                // ReadLocalizeConfig splits.
                string configLine = "Language:" + LocalizeLanguage + ",Server:" + LocalizeDB;

                System.Diagnostics.Debug.Print("[Debug] " + rootfolder);
                // OpenOrCreate does not truncate. This method is called only when the file is
                // missing or empty, so the line starts a fresh file.
                System.IO.FileStream objFileStream = new System.IO.FileStream(configPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                System.IO.StreamWriter objStreamWriter = new System.IO.StreamWriter(objFileStream, System.Text.Encoding.Default);
                objStreamWriter.WriteLine(configLine);
                objStreamWriter.Close();
            }
            catch (Exception ex)
            {
                // Write errors are shown to the user rather than thrown, so construction continues
                // with the in-memory defaults.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Maps a Language to its config spelling; unknown values become "English".
        /// </summary>
        private string ToConfigString(Language lang)
        {
            string str = "";

            switch (lang)
            {
                case Language.LANGUAGE_KOREA:
                    str = "Korean";
                    break;
                case Language.LANGUAGE_ENGLISH:
                    str = "English";
                    break;
                case Language.LANGUAGE_CHAINESE:
                    str = "Chainese";
                    break;
                case Language.LANGUAGE_JAPANESE:
                    str = "Japanese";
                    break;
                default:
                    str = "English";
                    break;
            }

            return str;
        }

        /// <summary>
        /// Gives the same database file names that ToFilename returns for the server strings, with
        /// modelinfo_hq.db as the fallback.
        /// </summary>
        private string ToConfigString(SalesLocation sales)
        {
            string str = "";

            switch (sales)
            {
                case SalesLocation.SALES_HQ:
                    str = "modelinfo_hq.db";
                    break;
                case SalesLocation.SALES_STA:
                    str = "modelinfo_sta.db";
                    break;
                case SalesLocation.SALES_STE:
                    str = "modelinfo_ste.db";
                    break;
                case SalesLocation.SALES_TSTO:
                    str = "modelinfo_tsto.db";
                    break;
                default:
                    str = "modelinfo_hq.db";
                    break;
            }

            return str;
        }

        private string ToFilename(string sales)
        {
            string str = "";

            // The match is case-sensitive: "sta" does not match "STA" and falls through to
            // modelinfo_hq.db.
            switch (sales)
            {
                case "HQ":
                    str = "modelinfo_hq.db";
                    break;
                case "STA":
                    str = "modelinfo_sta.db";
                    break;
                case "STE":
                    str = "modelinfo_ste.db";
                    break;
                case "TSTO":
                    str = "modelinfo_tsto.db";
                    break;
                default:
                    str = "modelinfo_hq.db";
                    break;
            }
            return str;
        }
        
        private void SQLite_DB_Open(string path)
        {
            try
            {
                // The connection object is kept in the field and reused by IsModelInfo, even if
                // the open below fails.
                sqlite_conn = new System.Data.SQLite.SQLiteConnection("Data Source=" + path);
                {
                    Debug.Print("[INFO] DB Open: " + path);
                    // Start Connection
                    sqlite_conn.Open();

                    Debug.Print("[INFO] " + sqlite_conn.State);

                    // Opened and closed only as a test; IsModelInfo reopens it for each query.
                    sqlite_conn.Close();

                    // Reached only if Open did not throw. A failure leaves isLocal false, so every
                    // model is accepted.
                    isLocal = true;
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }
     }
}
