/*
 * Static helpers for the player: token parsing, encryption of short strings, a registry-backed
 * trial period, opening URLs, reading embedded resources, and fetching lyrics and album art.
 * encrypt and decrypt form a pair. The trial start date is written to the registry through encrypt
 * with the flag false and read back through decrypt with the same flag, while the registration
 * check decrypts the stored key with the flag set. initializeEvaluation must run before
 * getEvaluationStart can find a value; otherwise the start falls back to a fixed past date and the
 * trial reads as over. getLyrics feeds both setLyrics overloads, and getAlbumArtUrl feeds
 * setAlbumArt.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Configuration;
using System.Reflection;
using System.Net;
using partydj.com.amazon.webservices;


namespace partydj.myclass
{
    class myutility
    {
        /// <summary>
        /// Returns everything after the first occurrence of strToken, or an empty string when the
        /// token is absent; for example getValue("name=abc", "=") finds index 4 and returns "abc".
        /// An empty token matches at index 0 and returns the whole source.
        /// </summary>
        public static string getValue(string strSource, string strToken)
        {
            string result = "";
            int nIndex = strSource.IndexOf(strToken);
            if (nIndex >= 0)
            {
                result = strSource.Substring(nIndex + strToken.Length, (strSource.Length - nIndex - strToken.Length));
            }
            return result;
        }
        
        public static void log(string str)
        {
        }

        /// <summary>
        /// Hashes the key string with MD5 to get a 16-byte key, appending a suffix when useHashing
        /// is false. It then encrypts the UTF-8 bytes with Triple DES in ECB mode with PKCS7
        /// padding and returns Base64. The flag only picks which of two keys is used, so decrypt
        /// must get the same flag to recover the text.
        /// </summary>
        public static string encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypt);

            System.Configuration.AppSettingsReader settingsReader = new AppSettingsReader();
            string key = "YOUR_ENCRYPTION_KEY";

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(key + "daea"));
                hashmd5.Clear();
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateEncryptor();
            // PKCS7 always adds padding, so the output is a whole number of 8-byte blocks; a
            // 10-byte input gives 16 bytes, or 24 Base64 characters.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Mirrors encrypt with the same key derivation, then decodes Base64 and decrypts.
        /// Malformed Base64, or a different flag than was used to encrypt, makes it throw, and its
        /// callers catch that.
        /// </summary>
        public static string decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            System.Configuration.AppSettingsReader settingsReader = new AppSettingsReader();
            string key = "YOUR_ENCRYPTION_KEY";

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(key + "daea"));
                hashmd5.Clear();
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return System.Text.UTF8Encoding.UTF8.GetString(resultArray);
        }


        /// <summary>
        /// True only when the stored registration key decrypts, with the flag set, to exactly the
        /// stored username; any decryption failure counts as unregistered.
        /// </summary>
        public static bool isRegistered()
        {
			try
			{
				string registered = myclass.myutility.decrypt(myclass.settings.m_strRegKey, true);

				if (registered == myclass.settings.m_strRegUsername)
				{
					return true;
				}
			}
			catch
			{
				return false;
			}
			

			return false;
        }


        /// <summary>
        /// Opens or creates the current user's "WinSystem" key and records the first-run date under
        /// a value name that includes Program.m_strVersion, so each version gets its own start
        /// date. An existing value is never overwritten, which keeps the first date.
        /// </summary>
        public static void initializeEvaluation()
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("WinSystem", true);

            if (rk == null)
            {
                log("winsystem je null, kreiramo");
                rk = Registry.CurrentUser.CreateSubKey("WinSystem");
                if (rk == null)
                {
                    log("nije proslo");
                }
                else
                {
                    log("proslo");
                }
            }

            object temp=null;
            temp=rk.GetValue("init_"+Program.m_strVersion);
            if (temp == null)
            {
                log("inicijalizujemo");
                // ToShortDateString drops the time, so the stored start is midnight of that day in
                // the current culture's format; it uses the false flag that getEvaluationStart
                // decrypts with.
                rk.SetValue("init_"+Program.m_strVersion, encrypt(DateTime.Now.ToShortDateString(),false));
            }
        }

        /// <summary>
        /// A missing key, a missing value (the empty default fails decryption) or an unparseable
        /// date all land in the catch, which returns a fixed date far in the past so the trial
        /// counts as over.
        /// </summary>
        public static DateTime getEvaluationStart()
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("WinSystem");
                if (rk == null)
                {
                    log("key je null u getstart");
                }

                string tempp = rk.GetValue("init_" + Program.m_strVersion, "").ToString();
                log("init je: " + tempp);

                // Convert.ToDateTime parses with the current culture, matching the format written
                // by initializeEvaluation while the culture stays the same.
                return Convert.ToDateTime(decrypt(tempp, false));
            }
            catch
            {
                log("puche");
                return new DateTime(1974, 8, 10);
            }
           
        }

        public static bool isEvaluationExpired()
        {
            if (isRegistered()) return false;
            DateTime oTime = getEvaluationStart();
            DateTime currentTime = DateTime.Now;
            // The limit is 15 days from midnight of the start day; for a start on day D, 10:00 on
            // day D+15 gives about 15.42 days, which is expired.
            if ((currentTime - oTime).TotalDays > 15)
                return true;
            else
                return false;
        }

        public static double getEvaluationDaysLeft()
        {
            // Registered users always get the full 15. Otherwise the result is fractional and goes
            // negative after expiry, so 20.5 days elapsed gives -5.5.
            if (isRegistered()) return 15;
            DateTime oTime = getEvaluationStart();
            DateTime currentTime = DateTime.Now;
            TimeSpan diffr = currentTime - oTime;
            return 15 - (diffr.TotalDays);
        }


		/// <summary>
		/// The shell opens the URL with its associated handler; any failure is swallowed, so
		/// callers get no feedback.
		/// </summary>
		public static void openWebPage(string strUrl)
		{
			try
			{
				System.Diagnostics.Process vp = new System.Diagnostics.Process();
				vp.EnableRaisingEvents = false;
				
				vp.StartInfo.UseShellExecute = true;
				vp.StartInfo.Arguments = "";
				vp.StartInfo.FileName = strUrl;
				vp.StartInfo.Verb = "open";
				vp.Start();
			}
			catch
			{

			}

		}

        /// <summary>
        /// Reads a manifest resource from the assembly that holds the given type; the name must be
        /// the full resource name, such as "partydj.html.currentsonginfo.html". A wrong name makes
        /// GetManifestResourceStream return null and the StreamReader constructor throw.
        /// </summary>
        public static string loadFile(Type assemblyType, string strFileName)
        {
            Assembly asembly = Assembly.GetAssembly(assemblyType);

            System.IO.Stream strm = asembly.GetManifestResourceStream(strFileName);
            System.IO.StreamReader stmReader = new System.IO.StreamReader(strm);
            string strText = stmReader.ReadToEnd();
            stmReader.Close();
            stmReader.Dispose();
            strm.Close();
            strm.Dispose();
            return strText;
        }

        

        /// <summary>
        /// Makes up to three requests to the lyrics server: a match lookup, a full-text fallback,
        /// then a fetch of the text by id. A lookup reply counts as a hit only if it contains a
        /// backslash, and the text before the first backslash is the lyric id.
        /// </summary>
        public static string getLyrics(myclass.media m, bool bPlainText)
        {
            string strLyricsXml = "";
            WebClient client = new WebClient();
            string url = "";
            string lyricid;
            string strLyrics;
            string strText="";

            try
            {
                // Artist and title are escaped separately and joined with "|" for the match
                // search.
                url = Properties.Settings.Default.LyricsServer + "/lookup.php?q=" + Uri.EscapeDataString(m.m_strArtist.Trim()) + "|" + Uri.EscapeDataString(m.m_strTitle.Trim()) + "&for=match&agent=partydj";
                strLyricsXml = client.DownloadString(url);




                /* ahuva, ne postoji trazeni tekst pjesme, pa gadjam jos jednom sa full text search ovim novim DB
                 */

                if (strLyricsXml.IndexOf("\\") < 0)
                {
                    // For the fallback, a title like "Intro - Song" is cut to "Song" after the
                    // first hyphen, and artist and title are joined with "-".
                    string newTitle = m.m_strTitle;
                    try
                    {
                        if (newTitle.IndexOf("-") >= 0)
                        {
                            newTitle = newTitle.Substring(newTitle.IndexOf("-") + 1).Trim();
                        }
                    }
                    catch
                    {
                    }
                    url = Properties.Settings.Default.LyricsServer + "/lookup.php?q=" + Uri.EscapeDataString(m.m_strArtist.Trim()) + "-" + Uri.EscapeDataString(newTitle.Trim()) + "&for=fullt&agent=partydj";
                    strLyricsXml = client.DownloadString(url);

                    if (strLyricsXml.IndexOf("\\") < 0)
                    {
                        // Plain mode gets a short message; HTML mode gets a link whose
                        // "#submitlyrics" anchor the hosting page can act on.
                        if (bPlainText)
                            return "No lyrics...";
                        else
                            return "<p>Click <a href=\"#submitlyrics\">here</a> to submit lyrics.<p>";
                    }
                }




                lyricid = strLyricsXml.Substring(0, strLyricsXml.IndexOf("\\"));
                



                url = Properties.Settings.Default.LyricsServer + "/getlyr.php?q=" + lyricid;
                strLyricsXml = client.DownloadString(url);

                if (bPlainText)
                {
                    // In plain text, doubled CRs become CRLF and doubled LFs collapse to one,
                    // which tightens blank lines.
                    strLyricsXml = strLyricsXml.Replace("\r\r", "\r\n");
                    strLyricsXml = strLyricsXml.Replace("\n\n", "\n");
                    return strLyricsXml.Trim();
                }
                else
                {
                    // In HTML, CRs are dropped and blank lines collapsed. The text is encoded
                    // before newlines become <br>, so the tags added here are not escaped.
                    strLyricsXml = strLyricsXml.Replace("\r", "");
                    strLyricsXml = strLyricsXml.Replace("\n\n", "\n");

                    strLyricsXml = WebUtility.HtmlEncode(strLyricsXml);
                    strLyricsXml = strLyricsXml.Replace("\n", "<br>");
                    strLyricsXml = strLyricsXml.Trim();

                    return strLyricsXml;
                }

            }
            catch (Exception e)
            {

                // Network and parse errors come back as this message with the exception text
                // instead of being thrown; the finally disposes the client on every path,
                // including the early returns.
                strText = "Failed to connect to the lyrcs server. Please try again later. " + e.Message;
            }
            finally
            {
                client.Dispose();
                client = null;
            }

            return strText;
        }

        /// <summary>
        /// Fills an embedded HTML template with encoded song fields, lyrics and player status, then
        /// shows it; bNoTitles picks the template without the artist. A disposed browser or null
        /// media returns early and keeps the old page, and any failure replaces the page with "No
        /// lyrics".
        /// </summary>
        public static void setLyrics(WebBrowser LyricsWebBrowser, myclass.media m, bool bNoTitles)
        {
            try
            {
                if (LyricsWebBrowser.IsDisposed)
                    return;

                if (m == null)
                    return;

                if (m != null)
                {
                    string strHtml="";
                    if (bNoTitles)
                        strHtml = loadFile(Program.m_MainForm.GetType(), "partydj.html.currentsonginfo_no_artist.html");
                    else
                        strHtml = loadFile(Program.m_MainForm.GetType(), "partydj.html.currentsonginfo.html");

                    strHtml = strHtml.Replace("[[artist]]", WebUtility.HtmlEncode(m.m_strArtist));
                    strHtml = strHtml.Replace("[[album]]", WebUtility.HtmlEncode(m.m_strAlbum));
                    strHtml = strHtml.Replace("[[title]]", WebUtility.HtmlEncode(m.m_strTitle));
                    strHtml = strHtml.Replace("[[title]]", WebUtility.HtmlEncode(m.m_strTitle));
                    // Lyrics go in unencoded, since getLyrics with false already encodes them and
                    // adds its own markup.
                    strHtml = strHtml.Replace("[[lyrics]]", getLyrics(m,false).Trim() + "<p>");

                    // The status text is inserted as is, without HTML encoding.
                    if (staticplayer.getStatusInfo() != "")
                        strHtml = strHtml.Replace("[[status_info]]", "<br><br>"+staticplayer.getStatusInfo());
                    else
                        strHtml = strHtml.Replace("[[status_info]]","");

                    LyricsWebBrowser.DocumentText = strHtml;
                    LyricsWebBrowser.Refresh();
                }
            }
            catch
            {
                LyricsWebBrowser.DocumentText = "No lyrics";
            }
        }


        /// <summary>
        /// Plain-text counterpart for a RichTextBox; unlike the browser overload, null media
        /// replaces the old text with a placeholder.
        /// </summary>
        public static void setLyrics(RichTextBox txtBox, myclass.media m, bool bNoTitles)
        {
            try
            {
                if (m == null)
                {
                    txtBox.Text = "No lyrics...";
                    return;
                }

                if (m != null)
                {
                    txtBox.Text = getLyrics(m, true);
                }
            }
            catch
            {
                txtBox.Text = "No lyrics";
            }
        }

        

        /// <summary>
        /// Null media clears the image and sets a white background; otherwise an empty URL from
        /// getAlbumArtUrl leaves the box without an image.
        /// </summary>
        public static void setAlbumArt(PictureBox img, myclass.media m)
        {
            if (m == null)
            {
                img.ImageLocation = "";
                img.BackColor = Color.White;
                return;
            }

            string strUrl = getAlbumArtUrl(m);

            img.ImageLocation = "";
            img.ImageLocation = strUrl;

        }

        /// <summary>
        /// Sends one synchronous item search in the Music index by artist and album title, with the
        /// "Large" response group, and returns the small image URL of the first hit. Null media
        /// gives an empty string, and a failed call throws to setAlbumArt's caller.
        /// </summary>
        public static string getAlbumArtUrl(myclass.media m)
        {
            if (m == null) return "";

            partydj.com.amazon.webservices.AWSECommerceService albumCover = new AWSECommerceService();
            partydj.com.amazon.webservices.ItemSearch search = new ItemSearch();

            search.AssociateTag = "YOUR_ASSOCIATE_TAG";
            search.AWSAccessKeyId = "YOUR_AWS_ACCESS_KEY_ID";
            search.Request = new partydj.com.amazon.webservices.ItemSearchRequest[1];
            search.Request[0] = new partydj.com.amazon.webservices.ItemSearchRequest();
            search.Request[0].ResponseGroup = new string[] { "Large" };
            search.Request[0].SearchIndex = "Music";
            search.Request[0].Artist = m.m_strArtist;
            search.Request[0].Title = m.m_strAlbum;

            ItemSearchResponse iSearchResponse = albumCover.ItemSearch(search);

            // No item found, or one without a small image, gives no art.
            if (iSearchResponse.Items[0].Item == null || iSearchResponse.Items[0].Item[0].SmallImage == null)
                return "";
            return iSearchResponse.Items[0].Item[0].SmallImage.URL;
        }
    }
}
