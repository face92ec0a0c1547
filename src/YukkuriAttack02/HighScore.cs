/*
 * Keeps the best score as a static string, loaded from and saved to a one-line file in the
 * application's isolated storage, with an in-memory fallback. ReadHighScore must run first: it is
 * the only code that sets IsIsolatedStorageEnabled to true, so until it succeeds WriteOutHighScore
 * only copies the value into dummy.
 */
using System.IO;
using System.IO.IsolatedStorage;


namespace YukkuriAttack02
{
    public class HighScore
    {
        /// <summary>
        /// Used when no stored score exists, when the file is empty, or when storage access fails.
        /// </summary>
        private const string DefaultValue = "10,000";
        private static string dummy = DefaultValue;
        private static bool IsIsolatedStorageEnabled = false;
        public static readonly string _fileName = "yukkuri02_highscore.txt";
        public static string _highestScore;

        public static void WriteOutHighScore()
        {
            if (IsIsolatedStorageEnabled)
            {
                // isolatedStorageFile を使終わったら dispose する
                using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // FileMode.Create replaces any earlier file, so the file only ever holds the
                    // latest score.
                    using (IsolatedStorageFileStream file = new IsolatedStorageFileStream(_fileName, FileMode.Create, isolatedStorageFile))
                    {
                        using (StreamWriter writer = new StreamWriter(file))
                        {
                            writer.WriteLine(_highestScore);
				        }
                    }
                }
            }
            else
            {
                HighScore.dummy = _highestScore;
            }
        }

        /// <summary>
        /// いけてない実装だがとりあえず大丈夫だろ
        /// </summary>
        /// <returns></returns>
        public static string ReadHighScore()
        {
            try
            {
                // Set before storage is tried; the catch turns it off again if any step throws.
                IsIsolatedStorageEnabled = true;
                using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (!isolatedStorageFile.FileExists(_fileName))
                    {
                        _highestScore = DefaultValue;
                        return (_highestScore);
                    }
                    using (IsolatedStorageFileStream file = new IsolatedStorageFileStream(_fileName, FileMode.Open, isolatedStorageFile))
                    {
                        using (StreamReader reader = new StreamReader(file))
                        {
                            // Only the first line is read; ReadLine returns null for an empty
                            // file, which falls back to the default.
                            string str = reader.ReadLine();
                            if (str != null)
                            {
                                _highestScore = str;
                            }
                            else
                            {
                                _highestScore = DefaultValue;
                            }
                        }
                    }
                }
            }
            catch
            {
                // After any exception here, later writes stay in memory only.
                IsIsolatedStorageEnabled = false;
                _highestScore = DefaultValue;
            }
            return (_highestScore);
        }
    }
}
