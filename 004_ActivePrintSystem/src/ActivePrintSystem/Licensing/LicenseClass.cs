/*
 * Reads license state from a native library as named string values and turns it into answers about
 * trial status, expiry, keys and license tier, and it activates a license over HTTP. Each property
 * calls the native library afresh, so nothing is cached, and every instance, including each one
 * Default returns, sees the same native state. Most readers catch exceptions and return a fallback
 * such as 0, -1, false or an empty string. Activation first probes the activation URL. It then
 * posts a query built from the registration key, the name and the hardware key, and installs the
 * name and key pair from the first two lines of the reply.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using ActivePrintSystem.ActivePrintCore;
using System.Net;
using ActivePrintSystem.Helpers;
using System.IO;
using System.Net.Sockets;

namespace ActivePrintSystem.Licensing
{
	class LicenseClass
	{
        private LicenseClass() { }

        /// <summary>
        /// Returns a new instance on every access; the class has no fields, so any instance serves
        /// as well as another.
        /// </summary>
        public static LicenseClass Default
        {
            get { return new LicenseClass(); }
        }

        #region Metadata

        public bool IsTrialVersion
        {
            get
            {
                // Reads LicenseType, so it makes the same native reads and can throw the same
                // FormatException that CertificateType can.
                return (LicenseType == LicenseType.TrialVersion) ? true : false;
            }
        }

        public bool IsExpired
        {
            get
            {
                // bool.Parse accepts only true or false text, ignoring case and surrounding
                // whitespace. Any other value, such as the empty string a failed native read
                // gives, falls to the general catch and yields false.
                try { return bool.Parse(Pinvoke.GetString(Pinvoke.Expired)); }
                catch (DllNotFoundException DNFE) { DNFE.ToString();return true; }
                catch (Exception E) { E.ToString(); return false; }
            }
        }

        public int DaysLeft
        {
            // Unparsable text yields 0, so a failed read looks the same as zero days left.
            get { try { return int.Parse(Pinvoke.GetString(Pinvoke.DaysLeft)); } catch (Exception E) { E.ToString(); return 0; } }
        }

        public int DaysInstalled
        {
            get { try { return int.Parse(Pinvoke.GetString(Pinvoke.DaysInstalled)); } catch (Exception E) { E.ToString(); return 0; } }
        }

        public int DaysRange
        {
            // Sums two separate native reads, and each one counts as 0 if it fails; for example,
            // 12 days left and 18 installed give 30.
            get { return this.DaysLeft + this.DaysInstalled; }
        }

        public string RegistrationName
        {
            get { try { return Pinvoke.GetString(Pinvoke.CurrentName); } catch (Exception E) { E.ToString(); return string.Empty; } }
        }

        public string RegistrationKey
        {
            get { try { return Pinvoke.GetString(Pinvoke.CurrentKey); } catch (Exception E) { E.ToString(); return string.Empty; } }
        }

        /// <summary>
        /// Returns the key unchanged when the name is six characters long and does not start with
        /// "2". Otherwise it strips the dashes, inserts the name before the first character that is
        /// not '0', and regroups the text into dash-separated blocks of six. Example: name "XY" and
        /// key "0000AB-CDEF" give "0000ABCDEF", then "0000XYABCDEF", then "0000XY-ABCDEF". If every
        /// character is '0', the name is never inserted.
        /// </summary>
        public string RegistrationKeyWithNamelessCorrection
        {
            get
            {
                try
                {
                    if (this.RegistrationName.StartsWith("2") == false && (this.RegistrationName.Length == 6))
                        return this.RegistrationKey;

                    StringBuilder sb = new StringBuilder(this.RegistrationKey.Replace("-", string.Empty));

                    for (int i = 0; i < sb.Length; i++)
                    {
                        if (sb[i] != '0')
                        {
                            sb.Insert(i, this.RegistrationName);
                            break;
                        }
                    }

                    // Inserting a dash shifts the text by one, so i is moved past the dash; the
                    // dashes then land at 6, 13, 20 and so on.
                    for (int i = 0; i < sb.Length; i += 6)
                    {
                        if (i != 0)
                        {
                            sb.Insert(i, "-");
                            i++;
                        }
                    }

                    return sb.ToString().TrimEnd('-');
                }
                catch (Exception E) { E.ToString(); return string.Empty; }
            }
        }

        public string HardwareKey
        {
            get { try { return Pinvoke.GetString(Pinvoke.EnhFingerPrint); } catch (Exception E) { E.ToString(); return string.Empty; } }
        }

        public string KeyString
        {
            get { try { return Pinvoke.GetString(Pinvoke.KeyString); } catch (Exception E) { E.ToString(); return string.Empty; } }
        }

        /// <summary>
        /// Maps the native LICENSE numbers 1 to 5 onto certificate kinds, and any other number to
        /// TrialVersion. It has no catch, so non-numeric text, including an empty result from a
        /// failed native read, throws FormatException out through LicenseType, IsTrialVersion and
        /// LicenseNeedsToBeActivated.
        /// </summary>
        private CertificateType CertificateType
        {
            get
            {
                switch (Int32.Parse(Pinvoke.GetString(Pinvoke.CertType)))
                {
                    case 1:
                        return CertificateType.TrialVersion;
                    case 2:
                        return CertificateType.ExtendedTrialVersion;
                    case 3:
                        return CertificateType.FullRetail_Activated;
                    case 4:
                        return CertificateType.FullRetail_NoFingerprint;
                    case 5:
                        return CertificateType.FullRetail_NotActivated;
                    default:
                        return CertificateType.TrialVersion;
                }
                
            }
        }

        public int ExtraInfo
        {
            // -1 marks a read that did not parse; LicenseType maps it, like any unlisted number,
            // to TrialVersion.
            get { try { return Int32.Parse(Pinvoke.GetString(Pinvoke.ExtraInfo)); } catch (Exception E) { E.ToString(); return -1; } }
        }

        public LicenseType LicenseType
        {
            get
            {
                // Both trial certificate kinds return here, so ExtraInfo decides the tier only for
                // retail certificates. CertificateType may be read from native code twice on this
                // line.
                if ((this.CertificateType == CertificateType.TrialVersion) || (this.CertificateType == CertificateType.ExtendedTrialVersion))
                    return LicenseType.TrialVersion;

                switch (this.ExtraInfo)
                {
                    case 0:
                        // Tier 0 counts as Standard only for one fixed registration name, compared
                        // case-insensitively through ToLower; every other name stays on trial.
                        if (this.RegistrationName.ToLower() == "bravaria")
                            return LicenseType.Standard;
                        return LicenseType.TrialVersion;
                    case 1:
                        return LicenseType.Basic;
                    case 2:
                        return LicenseType.Standard;
                    case 3:
                        return LicenseType.Professional;
                    case 4:
                        return LicenseType.Custom;
                    default:
                        return LicenseType.TrialVersion;
                }
            }
        }

        #endregion
        #region Methods

        public bool CheckRegistration(string name, string key)
        {
            // Only a native return of exactly 1 counts as valid; 0, negative numbers and any other
            // value give false.
            if (Pinvoke.CheckNameKeyPairNat(name, key) == 1)
                return true;
            return false;
        }

        public LicenseType InstallRegistration(string name,string key)
        {
            // The native return value is ignored; the result is whatever LicenseType reads after
            // the install.
            Pinvoke.InstallNameKeyPair(name, key);
            return this.LicenseType;
        }

        public LicenseType ShowEnterKeyDialog()
        {
            // IntPtr.Zero gives the native dialog no owner window, and the license type is read
            // again once the call returns.
            Pinvoke.ShowEnterKeyDialogNat(IntPtr.Zero);
            return this.LicenseType;
        }

        public bool LicenseNeedsToBeActivated
        {
            get
            {
                switch (this.CertificateType)
                {
                    case CertificateType.TrialVersion: return false;
                    case CertificateType.ExtendedTrialVersion : return false;
                    case CertificateType.FullRetail_NoFingerprint: return false;
                    case CertificateType.FullRetail_Activated: return false;
                    // Only a retail certificate without activation needs activating; both trial
                    // kinds and retail without a fingerprint do not.
                    case CertificateType.FullRetail_NotActivated: return true;
                    default: return true;
                }
            }
        }

        private static string GetResponse(string url)
        {
            // Always posts the same fixed payload, so the two-argument overload never receives
            // empty data from this path.
            return GetResponse(url, Encoding.UTF8.GetBytes("PritaNia-Mobile_ActivePrint5"));
        }

        private static string GetResponse(string url, byte[] data)
        {
            // The request body is the Base64 text of data, sent as UTF-8 bytes, and an empty array
            // is replaced by a different fixed payload. Network and HTTP errors are not caught
            // here and reach the caller's catch.
            HttpWebRequest cRequest = HttpWebRequest.Create(new Uri(url)) as HttpWebRequest;

            cRequest.Method = "POST";
            cRequest.ContentType = "application/x-www-form-urlencoded";
            cRequest.AllowWriteStreamBuffering = true;

            string postmsg;
            if (data.Length == 0)
                postmsg = Convert.ToBase64String(Encoding.UTF8.GetBytes("PritaNia-ActivePrint5"));
            else
                postmsg = Convert.ToBase64String(data);

            byte[] htmldata = Encoding.UTF8.GetBytes(postmsg);
            // ContentLength must be set before GetRequestStream is called. It counts the Base64
            // bytes; for example, 3 data bytes become 4 Base64 characters and so 4 bytes here.
            cRequest.ContentLength = htmldata.Length;
            Stream requestStream = cRequest.GetRequestStream();
            requestStream.Write(htmldata, 0, htmldata.Length);
            requestStream.Flush();
            requestStream.Close();

            HttpWebResponse cResponse = cRequest.GetResponse() as HttpWebResponse;
            Stream responseStream = cResponse.GetResponseStream();

            StreamReader readStream = new StreamReader(responseStream);

            // The whole body is read as text before the response is closed; StreamReader decodes
            // it as UTF-8 unless a byte order mark says otherwise.
            string fullresponse = readStream.ReadToEnd();
            cResponse.Close();
            readStream.Close();

            return fullresponse;
        }

        private bool InternetAvailable
        {
            get
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}?u=check", Properties.Resources.ActivationURL);

                    // The connection counts as online only if the reply to a plain POST contains
                    // the text "here". Any exception, such as a failed connection, means offline.
                    if (GetResponse(Properties.Resources.ActivationURL).Contains("here"))
                        return true;
                    return false;
                }
                catch (Exception E)
                {
                    E.ToString();
                    return false;
                }
            }
        }

        public bool Activate()
        {
            try
            {
                // The probe is a separate round trip, so activation sends two requests to the same
                // URL.
                if (this.InternetAvailable)
                {
                    StringBuilder sb = new StringBuilder();
                    // Sends the stored key as u, the corrected key as n and the hardware key as f.
                    sb.AppendFormat("{0}?u={1}&n={2}&f={3}", Properties.Resources.ActivationURL, this.RegistrationKey, this.RegistrationKeyWithNamelessCorrection, this.HardwareKey);
                    string response = GetResponse(sb.ToString());
                    // A reply that contains ACTIVATIONFAILURE anywhere is a refusal and leaves the
                    // stored registration untouched.
                    if (response.Contains("ACTIVATIONFAILURE"))
                        return false;
                
                    using (StringReader sr = new StringReader(response))
                    {
                        // The first line is taken as the name and the second as the key, and a
                        // missing line arrives as null. True is returned whatever the install
                        // produces.
                        this.InstallRegistration(sr.ReadLine(), sr.ReadLine());
                        return true;
                    }
                }
                return false;
            }
            catch (Exception E) { LoggingClass.ShowError(E); return false; }
        }

        /// <summary>
        /// Performs the same exchange as Activate but returns no result. Here u carries the
        /// corrected key and n the registration name. A refusal changes nothing, and exceptions go
        /// to LoggingClass.ShowError.
        /// </summary>
        public void SilentActivate()
        {
            try
            {
                if (this.InternetAvailable)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}?u={1}&n={2}&f={3}", Properties.Resources.ActivationURL, this.RegistrationKeyWithNamelessCorrection, this.RegistrationName, this.HardwareKey);
                    string response = GetResponse(sb.ToString());

                    if (response.Contains("ACTIVATIONFAILURE") == false)
                        using (StringReader sr = new StringReader(response))
                        {
                            this.InstallRegistration(sr.ReadLine(), sr.ReadLine());
                        }
                }
            }
            catch (Exception E) { LoggingClass.ShowError(E); }
        }

        #endregion

        #region Inner class

        /// <summary>
        /// Wraps the native license library; the string constants are the value names passed to
        /// GetStringNat to choose what to read.
        /// </summary>
        private class Pinvoke
        {
            public const string DaysInstalled = "DAYSINSTALLED";
            public const string EnhFingerPrint = "ENHFINGERPRINT";
            public const string KeyString = "KEYSTRING";
            public const string CurrentKey = "USERKEY";
            public const string CurrentName = "USERNAME";
            public const string Expired = "EXPIRED";
            public const string CertType = "LICENSE";
            public const string ExtraInfo = "EXTRAINFO";
            public const string DaysLeft = "DAYSLEFT";


            // Pure native methods
            [DllImport(ActivePrintCoreInfo.apnativelib, CharSet = ActivePrintCoreInfo.SelectedCharSet)]
            public static extern int ShowEnterKeyDialogNat(IntPtr parent);
            [DllImport(ActivePrintCoreInfo.apnativelib, CharSet = ActivePrintCoreInfo.SelectedCharSet)]
            private static extern IntPtr GetStringNat(string name);
            [DllImport(ActivePrintCoreInfo.apnativelib, CharSet = ActivePrintCoreInfo.SelectedCharSet)]
            public static extern int CheckNameKeyPairNat(String name, String key);
            [DllImport(ActivePrintCoreInfo.apnativelib, CharSet = ActivePrintCoreInfo.SelectedCharSet)]
            public static extern int InstallNameKeyPair(String name, String key);


            //Wrapper Methods
            public static string GetString(string name)
            {
                try
                {
                    // The native string is read as UTF-16 up to its terminating null.
                    // Marshal.PtrToStringUni returns null for a zero pointer, and that null
                    // becomes an empty string.
                    string result = Marshal.PtrToStringUni(GetStringNat(name));
                    if (result != null)
                        return result;
                    return string.Empty;
                }
                catch (Exception E) { E.ToString(); return string.Empty;  }
            }
        }

        #endregion


	}
}
