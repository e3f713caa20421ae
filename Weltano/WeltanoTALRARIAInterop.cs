/*
 * Loads the cloud key library at run time, binds its exports to delegate fields, and wraps them
 * for mounting cloud keys, reading error details and collecting seal data. Get creates one shared
 * instance whose constructor runs Init, so loading and binding happen before any wrapper can be
 * called. GetSeal clears the public m_sealInfo dictionary and fills it first from the cloud key
 * staff seal. If that fails, it falls back to WeltanoInterop's device search for the organization
 * type and then the artificial type, keying each entry by the seal usage type. Native strings and
 * buffers are copied to managed values before the library's free function releases them.
 */
namespace Weltano
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Loads WeltanoTALRARIACloudKey.dll at run time and binds its exports to delegates. Any export that
    /// is not found leaves its delegate null, and invoking it then throws NullReferenceException.
    /// </summary>
    public class WeltanoTALRARIAInterop
    {
        	#region Windows SDK functions

		
        /// <summary>
        /// Each delegate field stays null until Init finds the export of the same name.
        /// </summary>
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIACloudKeyLastErrorMessage WeltanoTALRARIACloudKeyLastErrorMessage;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIACloudKeyLastErrorCode WeltanoTALRARIACloudKeyLastErrorCode;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIACloudKeyFreeMemory WeltanoTALRARIACloudKeyFreeMemory;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIAMountAllCloudKeyWithNoLogin WeltanoTALRARIAMountAllCloudKeyWithNoLogin;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIAUnMountCloudKey WeltanoTALRARIAUnMountCloudKey;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIASetUseSealType WeltanoTALRARIASetUseSealType;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIAGetStaffSeal WeltanoTALRARIAGetStaffSeal;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIAGetSeal WeltanoTALRARIAGetSeal;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIAGetSealCount WeltanoTALRARIAGetSealCount;
        private WeltanoTALRARIAInterop._dllWeltanoTALRARIAGetSealStream WeltanoTALRARIAGetSealStream;

        /// <summary>
        /// With the default ANSI character set, the library path is passed as an ANSI string.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        /// The export name is passed as an ANSI string, which is the form GetProcAddress takes.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(IntPtr hModule);

		#endregion

		/// <summary>
		/// Module handle set by Init. It stays zero when the library could not be loaded.
		/// </summary>
		private IntPtr m_hModule = IntPtr.Zero;
		private static WeltanoTALRARIAInterop _Singleton = null;

		#region fields
		/// <summary>
		/// Seal data collected by GetSeal, keyed by USE_SEAL_TYPE_* values. Key 0 holds the UTF-16
		/// bytes of a staff seal stream, and keys 1 and 2 hold seal pictures copied from a device.
		/// The field is public and is passed by ref into WeltanoInterop.GetSealFromDevice.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, byte[]> m_sealInfo = new System.Collections.Generic.Dictionary<int, byte[]>();
		#endregion
		#region constants
        /// <summary>
        /// Success code that the wrappers below compare against whenever they check a return value.
        /// </summary>
        private const Int32 WELTANO_YSTCLOUDKEY_SUCCESS = 1;		
        private const Int32 WELTANO_YSTCLOUDKEY_FAIL = -1;		
        private const Int32 WELTANO_YSTCLOUDKEY_GETSEALINFO_EMPTY = -31; //未查找到符合条件的印章
        /// <summary>
        /// 使用用户印章
        /// </summary>
		public const int USE_SEAL_TYPE_STAFF = 0;
        /// <summary>
        /// 使用机构章
        /// </summary>
		public const int USE_SEAL_TYPE_ORGANIZATION = 1;
        /// <summary>
        /// OCA人的印章
        /// </summary>
		public const int USE_SEAL_TYPE_ARTIFIFCIAL = 2;
        /// <summary>
        /// 图片类型印章
        /// </summary>
        public const int SEAL_TYPE_PICTUTRE = 1;
        /// <summary>
        /// GM0031类型印章
        /// </summary>
        public const int SEAL_TYPE_GM0031 = 2;
        /// <summary>
        /// 印章类型SEAL
        /// </summary>
        public const int WELTANO_SEAL_TYPE_WELTANO_SEAL = 1;
        /// <summary>
        /// 印章类型SEAL
        /// </summary>
        public const int WELTANO_SEAL_TYPE_SES_SEAL = 2;
		#endregion
		/// <summary>
		/// Init's result is not checked, so a failed load still yields an instance, with every
		/// delegate null.
		/// </summary>
		public WeltanoTALRARIAInterop()
		{
			Init();
		}
		/// <summary>
		/// Lazy creation with no locking, like WeltanoInterop.Get().
		/// </summary>
		public static WeltanoTALRARIAInterop Get()
		{
			if (_Singleton == null)
			{
				_Singleton = new WeltanoTALRARIAInterop();
			}
			return _Singleton;
		}
		/// <summary>
		/// Counts bytes up to the first zero byte; for the bytes 'a', 'b', 'c', 0 it returns 3. The
		/// pointer must reference a zero-terminated buffer.
		/// </summary>
		private int GetStringLength(IntPtr str)
		{
			int iLength = 0;

			while (Marshal.ReadByte(str, iLength) != 0)
			{
				iLength++;
			}

			return iLength;
		}
        /// <summary>
        /// Handles strings whose length is not reported, by measuring them first.
        /// </summary>
        private string GetUtf8String(IntPtr str)
		{
			int iLength = GetStringLength(str);
			return GetUtf8String(str, iLength);
		}
        /// <summary>
        /// Reads exactly length bytes and decodes them as UTF-8. A length of 0 returns an empty
        /// string without touching the pointer.
        /// </summary>
        private string GetUtf8String(IntPtr str,int length)
		{
			if (length == 0)
			{
				return "";
			}
			byte[] bytes = new byte[length];
			for (int i = 0; i < length; i++)
			{
				bytes[i] = Marshal.ReadByte(str, i);
			}
			System.Text.UTF8Encoding utf = new System.Text.UTF8Encoding();
			return utf.GetString(bytes);
		}
        /// <summary>
        /// Copies length bytes into a new managed array one byte at a time; a length of 0 returns
        /// an empty array.
        /// </summary>
        private byte[] GetByteArray(IntPtr data,int length)
        {
            byte[] buf = new byte[length];
            for (int i = 0; i < length; i++)
            {
                buf[i] = Marshal.ReadByte(data, i);
            }
            return buf;
        }
		/// <summary>
		/// 加载云设备接口库并获取各接口函数
		/// </summary>
		/// <returns>初始化成功或失败</returns>
		public bool Init()
		{
			// Returns false only when the library cannot be loaded. Once it is loaded the method
			// returns true even if some exports are missing, and their delegates stay null.
			m_hModule = LoadLibrary("WeltanoTALRARIACloudKey.dll");
			if (m_hModule == IntPtr.Zero)
			{
				return false;
			}
            // Each export is looked up by name and converted to its delegate only when found, so
            // one missing export does not stop the others from binding.
            IntPtr pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIACloudKeyLastErrorMessage");
			if (pAdr != IntPtr.Zero)
			{ 
                WeltanoTALRARIACloudKeyLastErrorMessage = (_dllWeltanoTALRARIACloudKeyLastErrorMessage)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIACloudKeyLastErrorMessage)); 
			}
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIACloudKeyLastErrorCode");
			if (pAdr != IntPtr.Zero)
			{
                WeltanoTALRARIACloudKeyLastErrorCode = (_dllWeltanoTALRARIACloudKeyLastErrorCode)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIACloudKeyLastErrorCode));
			}
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIACloudKeyFreeMemory");
			if (pAdr != IntPtr.Zero)
			{
                WeltanoTALRARIACloudKeyFreeMemory = (_dllWeltanoTALRARIACloudKeyFreeMemory)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIACloudKeyFreeMemory));
			}

            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIAMountAllCloudKeyWithNoLogin");
            if (pAdr != IntPtr.Zero)
            {
                WeltanoTALRARIAMountAllCloudKeyWithNoLogin = (_dllWeltanoTALRARIAMountAllCloudKeyWithNoLogin)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIAMountAllCloudKeyWithNoLogin));
            }
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIAUnMountCloudKey");
            if (pAdr != IntPtr.Zero)
            {
                WeltanoTALRARIAUnMountCloudKey = (_dllWeltanoTALRARIAUnMountCloudKey)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIAUnMountCloudKey));
            }
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIASetUseSealType");
            if (pAdr != IntPtr.Zero)
            {
                WeltanoTALRARIASetUseSealType = (_dllWeltanoTALRARIASetUseSealType)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIASetUseSealType));
            }
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIAGetStaffSeal");
            if (pAdr != IntPtr.Zero)
            {
                WeltanoTALRARIAGetStaffSeal = (_dllWeltanoTALRARIAGetStaffSeal)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIAGetStaffSeal));
            }
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIAGetSeal");
            if (pAdr != IntPtr.Zero)
            {
                WeltanoTALRARIAGetSeal = (_dllWeltanoTALRARIAGetSeal)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIAGetSeal));
            }
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIAGetSealCount");
            if (pAdr != IntPtr.Zero)
            {
                WeltanoTALRARIAGetSealCount = (_dllWeltanoTALRARIAGetSealCount)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIAGetSealCount));
            }
            pAdr = GetProcAddress(m_hModule, "WeltanoTALRARIAGetSealStream");
            if (pAdr != IntPtr.Zero)
            {
                WeltanoTALRARIAGetSealStream = (_dllWeltanoTALRARIAGetSealStream)Marshal.GetDelegateForFunctionPointer(pAdr, typeof(_dllWeltanoTALRARIAGetSealStream));
            }
			return true;
		}
        /// <summary>
        /// Clears the previous results, then tries the sources in order using short-circuit ||. A
        /// staff seal ends the search; otherwise the organization device search runs. That search
        /// returns true whenever devices can be enumerated, so the artificial search runs only when
        /// it returned false.
        /// </summary>
        public bool GetSeal(WeltanoPkiLib.Certificate cert)
        {
            m_sealInfo.Clear();
            return GetStaffSeal(cert) || WeltanoInterop.Get().GetSealFromDevice(cert, WeltanoTALRARIAInterop.USE_SEAL_TYPE_ORGANIZATION, ref m_sealInfo) || WeltanoInterop.Get().GetSealFromDevice(cert, WeltanoTALRARIAInterop.USE_SEAL_TYPE_ARTIFIFCIAL, ref m_sealInfo);
        }

        /// <summary>
        /// 获取个人章
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        public bool GetStaffSeal(WeltanoPkiLib.Certificate cert)
        {
            // The certificate is passed as byte-encoded text in the system default code page, as
            // in WeltanoInterop.
            byte[] certbin = System.Text.Encoding.Default.GetBytes((string)cert.Encode(3));
            IntPtr hSeal = IntPtr.Zero;
            // The staff seal is requested in picture form for the certificate encoded as
            // default-code-page bytes. Any result other than success returns false before
            // m_sealInfo is touched.
            int ret = WeltanoTALRARIAGetStaffSeal.Invoke(SEAL_TYPE_PICTUTRE, certbin, certbin.Length, out hSeal); //1图片印章 2GM0031签章
            if (ret != WELTANO_YSTCLOUDKEY_SUCCESS)
            {
                //未找到员工印章
                return false;
            }
            // The count comes from the seal handle. A count of 0 skips the loop and still returns
            // true with m_sealInfo left empty, which stops GetSeal from trying the device
            // searches.
            int count = WeltanoTALRARIAGetSealCount.Invoke(hSeal);
            for (int i = 0; i < count; i++)
            {
                IntPtr pSealStream = IntPtr.Zero;
                int lenth = 0;
                // A stream that cannot be read returns false at once, and the entry stored from an
                // earlier stream stays in m_sealInfo.
                ret = WeltanoTALRARIAGetSealStream.Invoke(hSeal, i, out pSealStream, out lenth);
                if (ret != WELTANO_YSTCLOUDKEY_SUCCESS)
                {
                    //未找到员工印章
                    return false;
                }
                // The UTF-16 string is stored back as UTF-16 bytes under key 0, the staff type. A
                // later stream replaces an earlier one under that key.
                m_sealInfo[USE_SEAL_TYPE_STAFF] = System.Text.UnicodeEncoding.Unicode.GetBytes(Marshal.PtrToStringUni(pSealStream));
                // The stream is released only after its contents have been copied into managed
                // bytes.
                WeltanoTALRARIACloudKeyFreeMemory.Invoke(pSealStream);
            }
            return true;
        }

        #region interface
        /// <summary>
        /// 强制退出
        /// </summary>
        public void UnMountCloudKey()
        {
            // Calls the library with no arguments and ignores its return value.
            WeltanoTALRARIAUnMountCloudKey.Invoke();
        }

        /// <summary>
        /// 获取最后一次调用API的失败原因
        /// </summary>
        /// <returns>失败原因描述，获取失败时返回默认提示</returns>
        public string GetCloudKeyLastErrorMsg()
        {
            // Default text, returned when the library gives no message or the message cannot be
            // decoded.
            string msg = "调用云设备异常";
            IntPtr errorMsg = IntPtr.Zero;
            int errorMsgLength = 0;
            // A failing return code or a null pointer gives the default text without freeing
            // anything.
            if (WELTANO_YSTCLOUDKEY_SUCCESS != WeltanoTALRARIACloudKeyLastErrorMessage.Invoke(out errorMsg, out errorMsgLength) || errorMsg == IntPtr.Zero)
            {
                return msg;
            }
            try
            {
                // The reported length is used instead of scanning for a terminator. A decoding
                // exception is swallowed, and the default message is kept.
                msg = GetUtf8String(errorMsg, errorMsgLength);
            }
            catch (Exception)
            {
            }
            // The message buffer is freed whether or not decoding succeeded.
            WeltanoTALRARIACloudKeyFreeMemory.Invoke(errorMsg);
            return msg;
        }
        /// <summary>
        /// 获取最后一次调用API的失败返回码
        /// </summary>
        /// <returns>失败返回码</returns>
        public int GetCloudKeyLastErrorCode()
        {
            // Returns the library's code unchanged.
            return WeltanoTALRARIACloudKeyLastErrorCode.Invoke();
        }
        /// <summary>
        /// 一次性自动枚举系统中所有可访问的云设备并自动登录(域账号登录、其他类型无需登录直接调用)
        /// </summary>
        /// <param name="jsonConfig">Json格式的配置参数</param>
        /// <exception cref="Exception">调用失败时抛出，消息为失败原因</exception>
        public void MountAllCloudKeyWithNoLogin(string jsonConfig)
        {
            // The JSON is sent as UTF-8 bytes with an explicit length and no terminator. A null
            // jsonConfig makes GetBytes throw ArgumentNullException.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonConfig);
            if (bytes == null)
            {
                throw new Exception("UTF8编码配置参数失败");
            }
            int ret;
            IntPtr responJSON;
            int responLength;
            ret = WeltanoTALRARIAMountAllCloudKeyWithNoLogin.Invoke(bytes, bytes.Length, out responJSON, out responLength);
            if (WELTANO_YSTCLOUDKEY_SUCCESS != ret)
            {
                // On failure the library's last error text becomes the exception message.
                // GetCloudKeyLastErrorMsg falls back to its default text when no message is
                // available.
                throw new Exception(GetCloudKeyLastErrorMsg());
            }
            // Any response JSON is freed without being read.
            if (responJSON != IntPtr.Zero)
            {
                WeltanoTALRARIACloudKeyFreeMemory.Invoke(responJSON);
            }
        }
        /// <summary>
        /// 设置获取设备印章的方式
        /// </summary>
        /// <param name="type">个人章/机构章/OCA人</param>
        /// <returns></returns>
        public int SetUseSealType(int type)
        {
            // Returns the library's result unchanged. GetSealFromDevice calls this before each
            // device search and ignores the value.
            return WeltanoTALRARIASetUseSealType.Invoke(type);
        }
        #endregion


        /// <summary>
        /// These delegate types carry no calling-convention attribute, so
        /// GetDelegateForFunctionPointer uses the platform default. Byte arrays are passed as
        /// pointers to their first element, with the length given separately.
        /// </summary>
        public delegate int _dllWeltanoTALRARIACloudKeyFreeMemory(IntPtr mem);
        public delegate int _dllWeltanoTALRARIACloudKeyLastErrorCode();
        public delegate int _dllWeltanoTALRARIACloudKeyLastErrorMessage(out IntPtr errorMsg, out int errorMsgLength);
        public delegate int _dllWeltanoTALRARIAGetSeal(int sealType, Byte[] token, Int32 tokenLength, Byte[] certEncode, Int32 certLength, out IntPtr outhSeal);
        public delegate int _dllWeltanoTALRARIAGetSealCount(IntPtr hSeal);
        public delegate int _dllWeltanoTALRARIAGetSealStream(IntPtr hSeal, int index, out IntPtr sealStream, out int sealStreamLength);
        public delegate int _dllWeltanoTALRARIAGetStaffSeal(int sealType, Byte[] certEncode, Int32 certLength, out IntPtr outhSeal);
        public delegate int _dllWeltanoTALRARIAMountAllCloudKeyWithNoLogin(Byte[] configJson, Int32 configJsonLength, out IntPtr responJSON, out Int32 responLength);
        public delegate int _dllWeltanoTALRARIASetUseSealType(Int32 type);
        public delegate int _dllWeltanoTALRARIAUnMountCloudKey();

	}
}
