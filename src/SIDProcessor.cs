using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Com.HP.App.HPTools
{
    /// <summary>
    /// Resolves security identifiers to account names through advapi32.
    /// </summary>
    public class SIDProcessor
    {
        #region Win32 API

        /**
		API
		http://msdn.microsoft.com/library/default.asp?url=/library/en-us/security/security/lookupaccountsid.asp

		BOOL LookupAccountSid (
			  LPCTSTR lpSystemName,
			  PSID Sid,
			  LPTSTR lpName,
			  LPDWORD cchName,
			  LPTSTR ReferencedDomainName,
			  LPDWORD cchReferencedDomainName,
			  PSID_NAME_USE peUse
			);

		*/
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool LookupAccountSid
            (
                string lpSystemName,
                [MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
                StringBuilder lpName,
                ref uint cchName,
                StringBuilder ReferencedDomainName,
                ref uint cchReferencedDomainName,
                out SID_NAME_USE peUse
            );

        /**
		API
		http://msdn.microsoft.com/library/default.asp?url=/library/en-us/security/security/convertstringsidtosid.asp

		BOOL ConvertStringSidToSid(
					   LPCTSTR StringSid,
					   PSID Sid
					);
		*/
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool ConvertStringSidToSid(string StringSid, out IntPtr ptrSid);

        /**
		API
		*/
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        static extern int GetLengthSid(IntPtr pSID);

        #endregion

        #region SID_NAME_USE
        /// <summary>
        /// These values must match the Windows SID_NAME_USE enumeration, which the API writes
        /// through peUse.
        /// </summary>
        private enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup = 2,
            SidTypeDomain = 3,
            SidTypeAlias = 4,
            SidTypeWellKnownGroup = 5,
            SidTypeDeletedAccount = 6,
            SidTypeInvalid = 7,
            SidTypeUnknown = 8,
            SidTypeComputer = 9
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the name of World SID, S-1-1-0.
        /// It is known as Everyone Group.
        /// </summary>
        public static string NameOfWorldSid
        {
            get
            {
                // initial size to avoid calling 2DC, same for lpReferencedDomainName
                StringBuilder lpName = new StringBuilder();
                // A new StringBuilder has a capacity of 16, so the first call gets small buffers.
                // If they are too small, the call fails and writes the needed sizes into the ref
                // counts.
                uint cbName = (uint)lpName.Capacity;

                // world SID should not have referenced domain
                // this variable is just used to call API
                StringBuilder lpReferencedDomainName = new StringBuilder();
                // The API requires this buffer even though only lpName is returned.
                uint cbReferenceDomainName = (uint)lpReferencedDomainName.Capacity;

                SID_NAME_USE peUse;

                const int NO_ERROR = 0;
                const int ERROR_INSUFFICIENT_BUFFER = 122;

                // to convert from SID in string into byte[]
                IntPtr ptrSid;
                bool bSidConvertedSuccessfully;

                byte[] Sid = null;

                // S-1-1-0 is the World SID named in the summary.
                bSidConvertedSuccessfully = ConvertStringSidToSid("S-1-1-0", out ptrSid);
                int length = GetLengthSid(ptrSid);

                Sid = new byte[length];
                // The SID is copied into a managed array because the LookupAccountSid signature
                // takes byte[]. After the copy, the native buffer can be freed.
                Marshal.Copy(ptrSid, Sid, 0, length);

                Marshal.FreeHGlobal(ptrSid);

                int error = 0;

                // first call
                bool ret = LookupAccountSid(null, Sid, lpName, ref cbName, lpReferencedDomainName, ref cbReferenceDomainName, out peUse);

                if (ret == false)
                {
                    // ...cannot be failed
                    error = Marshal.GetLastWin32Error();
                    // Only ERROR_INSUFFICIENT_BUFFER leads to a retry. The two counts now hold the
                    // sizes the API needs, in characters.
                    if (error == ERROR_INSUFFICIENT_BUFFER)
                    {
                        // Growing the capacity is enough because a StringBuilder is marshalled as
                        // a buffer of its capacity.
                        lpName.EnsureCapacity((int)cbName);
                        lpReferencedDomainName.EnsureCapacity((int)cbReferenceDomainName);

                        // Reset so that a successful retry is reported as NO_ERROR.
                        error = 0;

                        // second call
                        ret = LookupAccountSid(null, Sid, lpName, ref cbName, lpReferencedDomainName, ref cbReferenceDomainName, out peUse);
                        if (ret == false)
                        {
                            // ...cannot be failed in theory but just to make sure
                            error = Marshal.GetLastWin32Error();
                        }
                    }
                }

                // Returns null on any failure. The name comes from the operating system, so it
                // follows the system language rather than being a fixed string.
                if (error == NO_ERROR)
                {
                    return lpName.ToString();
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion
    }
}
