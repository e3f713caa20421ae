/*
 * Wraps the native PKI and seal libraries through P/Invoke and uses them in two ways.
 * GetSealFromDevice walks the devices and each keypair on them, rebuilds the caller's certificate
 * as a native handle, and compares it with the keypair's first certificate. On a match it opens
 * that device's seal store and copies each seal picture into the caller's dictionary under the
 * requested type. signHash rebuilds the same certificate, asks the library for its signing keypair
 * across devices, signs the given bytes and returns the signature Base64 encoded. Native handles
 * and buffers are released with their matching free call once their data has been copied into
 * managed arrays.
 */
namespace Weltano
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Weltano PKIdll接口的C#包装类
    /// </summary>
    public class WeltanoInterop
    {
        /// <summary>
        /// 1为操作成功
        /// </summary>
        private const int WELTANO_PKI_SUCCESS = 1;
        /// <summary>
        /// 1为操作成功
        /// </summary>
        private const int WELTANO_SEAL_SUCCESS = 1;

        /// <summary>
        /// 在所有设备中进行查找
        /// </summary>
        private const int WELTANO_PKI_SEARCH_KEYPAIR_FLAG_DEVICE = 0x10000000;

        /// <summary>
        /// 签名证书
        /// </summary>
        private const int WELTANO_PKI_CERT_PURPOSE_SIGN = 2;

        /// <summary>
        /// Shared instance handed out by Get. The class has no instance fields, so the instance
        /// only gives access to GetSealFromDevice and signHash.
        /// </summary>
        private static WeltanoInterop _Singleton = null;

        /// <summary>
        /// 根据类型主动枚举设备(设备可针对类型枚举)
        /// </summary>
        /// <param name="type">设备类型标识符(在跨平台情况下才能正常在device.ini中设置指定设备类型)</param>
        /// <param name="flag">枚举设备标记(预留参数，请置为0)</param>
        /// <returns>调用成功返回所有可用设备节点的集合句柄，失败返回NULL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetAllDevices", CharSet = CharSet.Unicode)]
        static extern IntPtr WeltanoPKICryptoGetAllDevices(Int32 type, Int32 flag);

        /// <summary>
        ///  枚举设备集合中指定索引对应的具体设备
        /// </summary>
        /// <param name="hDeviceSet">WeltanoPKICryptoGetAllDevices返回的设备节点集合句柄</param>
        /// <param name="index">需要枚举的集合中的设备索引</param>
        /// <returns>调用成功返回存在的指定设备实例句柄，否则返回NULL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetDevice", CharSet = CharSet.Unicode)]
        static extern IntPtr WeltanoPKICryptoGetDevice(IntPtr hDeviceSet, Int32 index);

        /// <summary>
        /// 得到设备集合中设备的个数
        /// </summary>
        /// <param name="hDeviceSet">设备句柄的集合</param>
        /// <returns>调用成功返回设备集合中设备的个数，否则返回0</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetDeviceCount", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoGetDeviceCount(IntPtr hDeviceSet);

        /// <summary>
        /// 释放系统分配的设备集合
        /// </summary>
        /// <param name="hDeviceSet">设备句柄的集合</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoFreeDevices", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoFreeDevices(IntPtr hDeviceSet);

        /// <summary>
        /// 关闭指定的设备
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoFreeDevice", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoFreeDevice(IntPtr hDevice);

        /// <summary>
        /// 得到设备类型
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>调用成功返回设备类型，具体值查阅设备类型定义表{@link CryptoDeviceType},否则返回NETCA_PKI_DEVICE_TYPE_INVALID</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetType", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoGetType(IntPtr hDevice);

        /// <summary>
        /// 用于获取设备中签名证书的设备序列号(在判断设备类型而不分配特定类型设备句柄的情况下，请使用该接口)
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="sn">设备序列号(调用NetcaPKICryptoFreeMemory释放内存)</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetSerialNumber", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoGetSerialNumber(IntPtr hDevice, out IntPtr sn);

        /// <summary>
        /// 得到指定类型的特定设备(在设备未被独占的情况下，可以循环枚举相同类型设备)
        /// </summary>
        /// <param name="type">设备类型</param>
        /// <param name="sn">设备序列号</param>
        /// <param name="flag">预留参数(请置为0)</param>
        /// <param name="hDevice">得到的设备句柄</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoFindDevice", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoFindDevice(Int32 type,
          [MarshalAs(UnmanagedType.LPArray)] byte[] sn,
          Int32 flag, out IntPtr hDevice);

        /// <summary>
        /// 得到设备中指定数字证书的密钥对(可指定类型的设备)
        /// </summary>
        /// <param name="type">设备类型</param>
        /// <param name="sn">设备序列号</param>
        /// <param name="flag">得到密钥对的标识(需要时把需要的标识逐一按位相或)</param>
        /// <param name="pwd">设备至EF的口令密钥(需根据具体类型进行分片处理)</param>
        /// <param name="keyPairType">查找加密还是签名密钥对（-1、2、4）</param>
        /// <param name="keyLabel">密钥对的标识(对应keyType可为：ABEF中应用，AB中的密钥文件，ECF中的容器)</param>
        /// <param name="keyPair">密钥对句柄</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoFindKeypairEx", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoFindKeypairEx(Int32 devType,
          [MarshalAs(UnmanagedType.LPArray)] byte[] sn,
          Int32 flag,
          [MarshalAs(UnmanagedType.LPArray)] byte[] pwd,
          Int32 keyPairType,
          [MarshalAs(UnmanagedType.LPArray)] byte[] keyLabel,
          out IntPtr keyPair);

        /// <summary>
        /// 得到密钥对中数字证书的个数
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>调用成功返回证书个数，否则返回0</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetKeypairCount", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoGetKeypairCount(IntPtr hDevice);

        /// <summary>
        /// 得到设备节点中指定索引对应的密钥对句柄
        /// </summary>
        /// <param name="hDevice">设备节点句柄,不可以是设备节点集合的句柄</param>
        /// <param name="index">密钥对的索引</param>
        /// <returns>调用成功返回存在的设备节点密钥对句柄，否则返回NULL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetKeypair", CharSet = CharSet.Unicode)]
        static extern IntPtr WeltanoPKICryptoGetKeypair(IntPtr hDevice, Int32 index);

        /// <summary>
        /// 释放系统分配的密钥对句柄
        /// </summary>
        /// <param name="hKeypair">密钥对句柄</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoFreeKeypair", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoFreeKeypair(IntPtr hDevice);

        /// <summary>
        /// 得到密钥对中指定索引对应的数字证书
        /// </summary>
        /// <param name="hKeypair">设备密钥对句柄</param>
        /// <param name="index">数字证书的索引</param>
        /// <param name="hCert">数字证书，释放时需要使用{@link #WeltanoPKICertFreeCert}</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoGetCertificate", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICryptoGetCertificate(IntPtr hKeypair, Int32 index, out IntPtr hCert);

        /// <summary>
        /// 比较两个数字证书是否相等
        /// </summary>
        /// <param name="hCert">密钥对应的证书句柄</param>
        /// <param name="hCert2">Adbmng中解析出来的证书句柄</param>
        /// <returns>调用成功(正常情况下)返回1，否则返回0</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertEqual", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICertEqual(IntPtr hCert, IntPtr hCert2);

        /// <summary>
        /// 从证书集合中查找与当前证书匹配的密钥对(可以从用cert进行匹配和签名,但没有独占)
        /// </summary>
        /// <param name="cert">数字证书句柄</param>
        /// <param name="flag">密钥对<b>定位</b>或<b>搜索</b>标识,缺省都不带此标识,只在CSP和PDF签章策略中可以携带{@link #WELTANO_PKI_SEARCH_KEYPAIR_FLAG_DEVICE},
        ///             此标识或入后将允许在所有设备中匹配而不只是从CSP/Reader中匹配,在一些特殊应用情况(如不允许通过Netca PKI接口独占CSP)才使用</param>
        /// <param name="purpose">设置数字证书用途（目前Java不支持）</param>
        /// <param name="pwd">UKey口令</param>
        /// <returns>调用成功返回密钥对句柄，否则返回NULL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertGetCertKeyPair", CharSet = CharSet.Unicode)]
        static extern IntPtr WeltanoPKICertGetCertKeyPair(IntPtr cert, Int32 flag, Int32 purpose,
          [MarshalAs(UnmanagedType.LPArray)] byte[] pwd);

        /// <summary>
        /// 为证书设置匹配的密钥对
        /// </summary>
        /// <param name="cert">数字证书句柄</param>
        /// <param name="keyPair">密钥对句柄</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertSetCertKeyPair", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICertSetCertKeyPair(IntPtr cert, IntPtr keyPair);

        /// <summary>
        /// 将本实例的句柄转换为包含了构造于内存的选中证书信息的MSCertContext句柄
        /// </summary>
        /// <param name="cert">数字签名句柄</param>
        /// <returns>调用成功返回正常的MSCerContext句柄，否则返回NULL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertToMsCertContext", CharSet = CharSet.Unicode)]
        static extern IntPtr WeltanoPKICertToMsCertContext(IntPtr cert);

        /// <summary>
        /// 得到证书的字符串类型属性
        /// </summary>
        /// <param name="hCert">数字证书句柄</param>
        /// <param name="attrId">属性ID,{@link com.weltano.WeltanoPKICryptoDefConst}中以NETCA_PKI_ATTR_开头的常量</param>
        /// <param name="value">属性的值</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertGetCertStringAttribute", CharSet = CharSet.Unicode)]
        internal static extern Int32 WeltanoPKICertGetCertStringAttribute(IntPtr hCert, Int32 attrId, out IntPtr value);

        /// <summary>
        /// 得到证书的整数类型属性
        /// </summary>
        /// <param name="hCert">数字证书句柄</param>
        /// <param name="attrId">属性ID,{@link com.weltano.WeltanoPKICryptoDefConst}中以NETCA_PKI_ATTR_开头的常量</param>
        /// <param name="value">属性ID对应的值，如果属性值是Boolean类型,0误,1真</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertGetCertIntegerAttribute", CharSet = CharSet.Unicode)]
        internal static extern Int32 WeltanoPKICertGetCertIntegerAttribute(IntPtr hCert, Int32 attrId, out Int32 value);

        /// <summary>
        /// 按照指定的编码输出证书(可用于数字证书的显示)
        /// </summary>
        /// <param name="cert">数字证书句柄</param>
        /// <param name="flag">编码标识(保留参数，置0)</param>
        /// <param name="buf">得到的编码数据(释放请调用{@link #WeltanoPKICryptoFreeMemory})</param>
        /// <param name="pbuflen">编码数据的长度</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertGetCertEncode", CharSet = CharSet.Unicode)]
        internal static extern Int32 WeltanoPKICertGetCertEncode(IntPtr cert, Int32 flag, out IntPtr buf, out Int32 pbuflen);

        /// <summary>
        /// 用户进行证书选择(仅是选择,不进行任何其它操作)
        /// </summary>
        /// <param name="type">数字证书类型(com.weltano.WeltanoPKICryptoDefConst中的CRYPTO_TYPE_开头的常量)</param>
        /// <param name="expr">证书匹配表达式(ISO/IEC 9594-2),该参数为ASCII编码</param>
        /// <param name="pCert">得到的数字证书(可以调用 IASCryptoInterface.exportCert(1, "CTEncoding")导出,如果是二代身份证读出的证书请调用IASCryptoInterface.exportEncCert(1, "CTIdentity").信任网证书请调用IASCryptoInterface.exportEncCert(1, "CTEncoding")得到证书编码(com.weltano.WeltanoPKICertDefConst中的CT_开头的常量)</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKISelectCert", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKISelectCert([MarshalAs(UnmanagedType.LPArray)] byte[] type,
          [MarshalAs(UnmanagedType.LPArray)] byte[] expr, out IntPtr pCert);

        /// <summary>
        /// 将数据构造为数字证书
        /// </summary>
        /// <param name="data">数字证书的编码数据</param>
        /// <param name="len">编码数据的长度</param>
        /// <returns>调用成功返回数字证书句柄,否则返回NULL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertNewCert", CharSet = CharSet.Unicode)]
        static extern IntPtr WeltanoPKICertNewCert(IntPtr data, Int32 len);

        /// <summary>
        /// 释放数字证书
        /// </summary>
        /// <param name="cert">数字证书句柄</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICertFreeCert", CharSet = CharSet.Unicode)]
        static extern Int32 WeltanoPKICertFreeCert(IntPtr cert);

        /// <summary>
        /// 释放系统分配的内存
        /// </summary>
        /// <param name="mem">需要释放的系统内存指针</param>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoFreeMemory", CharSet = CharSet.Unicode)]
        static extern void WeltanoPKICryptoFreeMemory(IntPtr mem);

        /// <summary>
        /// 进行数字签名
        /// </summary>
        /// <param name="hKeypair">数字证书的密钥对句柄(签名密钥对)</param>
        /// <param name="algo">数字签名算法(com.weltano.WeltanoPKICertDefConst中的ALGO_开头的常量)</param>
        /// <param name="param">以NVP格式编码：参数名参数值参数名参数值...字符串（也是用0结尾）。目前可未null。</param>
        /// <param name="hash">需要进行签名的原文</param>
        /// <param name="hashLen">原文数据的长度</param>
        /// <param name="sign">签名数据(释放时请调用{@link #WeltanoPKICryptoFreeMemory})</param>
        /// <param name="signLen">签名数据的长度</param>
        /// <returns>调用成功返回NETCA_PKI_SUCCESS，否则返回NETCA_PKI_FAIL</returns>
        [DllImport("WELTANO_CRYPTO.dll", EntryPoint = "WeltanoPKICryptoSignHash", CharSet = CharSet.Unicode)]
        static extern int WeltanoPKICryptoSignHash(
        IntPtr hKeypair,/*数字证书的密钥对句柄*/
        int algo,/*数字签名算法*/
        [MarshalAs(UnmanagedType.LPArray)] Byte[] param,/*以NVP格式编码：参数名参数值参数名参数值...字符串（也是用0结尾）。目前可未null。*/
        [MarshalAs(UnmanagedType.LPArray)] Byte[] hash,/*需要进行签名的原文*/
        int hashLen,/*原文数据的长度*/
        out IntPtr sign,/*签名数据(释放时请调用NetcaPKICryptoFreeMemory)*/
        out int signLen/*签名数据的长度*/
        );

        /// <summary>
        /// 创建段落室句柄，通过此句柄可以读取设备中的印章信息
        /// </summary>
        /// <param name="pDevice">CryptoDev创建的设备句柄</param>
        /// <returns>调用成功返回印章室句柄，否则返回NULL(段落室为私有数据，句柄为段落室的私有结构)</returns>
        [DllImport("Weltano_SignSeal.dll", EntryPoint = "WeltanoSealCreateHandle", CharSet = CharSet.Unicode)]
        static extern IntPtr WeltanoSealCreateHandle(IntPtr handle);

        /// <summary>
        /// 关闭段落室句柄，释放资源
        /// </summary>
        /// <param name="handle">印章室句柄</param>
        /// <returns>调用成功返回NETCA_SEAL_RETURN_SUCCESS，否则返回NETCA_SEAL_RETURN_FAIL</returns>
        [DllImport("Weltano_SignSeal.dll", EntryPoint = "WeltanoSealFreeHandle", CharSet = CharSet.Unicode)]
        static extern int WeltanoSealFreeHandle(IntPtr handle);

        /// <summary>
        ///  读取印章室中盖章记录的数量
        /// </summary>
        /// <param name="handle">印章室句柄</param>
        /// <param name="sealCount">返回盖章记录的数量</param>
        /// <returns>调用成功返回NETCA_SEAL_RETURN_SUCCESS，否则返回NETCA_SEAL_RETURN_FAIL</returns>
        [DllImport("Weltano_SignSeal.dll", EntryPoint = "WeltanoSealGetCount", CharSet = CharSet.Unicode)]
        static extern int WeltanoSealGetCount(IntPtr handle, out int sealCount);

        /// <summary>
        /// 按照待查找的印章室记录的索引获得盖章记录的的ID和名称
        /// </summary>
        /// <param name="handle">印章室句柄</param>
        /// <param name="index">待查找的印章室记录的索引，最小为0</param>
        /// <param name="sealId">返回章的ID</param>
        /// <param name="sealName">返回章的名称编码为UTF-8，返回章名称的内存需要调用NetcaSealFreeMemroy</param>
        /// <param name="sealNameLen">返回章名称长度</param>
        /// <returns>调用成功返回NETCA_SEAL_RETURN_SUCCESS，否则返回NETCA_SEAL_RETURN_FAIL</returns>
        [DllImport("Weltano_SignSeal.dll", EntryPoint = "WeltanoSealGetInfor", CharSet = CharSet.Unicode)]
        static extern int WeltanoSealGetInfor(IntPtr handle, int index, out int sealId, out IntPtr sealName, out int sealNameLen);

        /// <summary>
        /// 按照章ID读取印章图片
        /// </summary>
        /// <param name="handle">印章室句柄</param>
        /// <param name="sealId">章的ID</param>
        /// <param name="sealPicture">返回章图片数据，需调用NetcaSealFreeMemroy释放</param>
        /// <param name="sealPictureLen">返回章图片数据长度</param>
        /// <returns>调用成功返回NETCA_SEAL_RETURN_SUCCESS，否则返回NETCA_SEAL_RETURN_FAIL</returns>
        [DllImport("Weltano_SignSeal.dll", EntryPoint = "WeltanoSealGetPicture", CharSet = CharSet.Unicode)]
        static extern int WeltanoSealGetPicture(IntPtr handle, int sealId, out IntPtr sealPicture, out int sealPictureLen);

        /// <summary>
        /// 按照章ID读取章的类型
        /// </summary>
        /// <param name="handle">印章室句柄</param>
        /// <param name="sealId">章的ID</param>
        /// <returns>调用成功返回章的类型:1印章服务系统颁发的图片类型章  2印章服务系统颁发的电子印章，否则返回NETCA_SEAL_RETURN_FAIL</returns>
        [DllImport("Weltano_SignSeal.dll", EntryPoint = "WeltanoSealGetType", CharSet = CharSet.Unicode)]
        static extern int WeltanoSealGetType(IntPtr handle, int sealId);

        /// <summary>
        /// 释放内存用的函数
        /// </summary>
        /// <param name="data">需要释放的内存指针</param>
        /// <returns>调用成功返回NETCA_SEAL_RETURN_SUCCESS，否则返回NETCA_SEAL_RETURN_FAIL</returns>
        [DllImport("Weltano_SignSeal.dll", EntryPoint = "WeltanoSealFreeMemroy", CharSet = CharSet.Unicode)]
        static extern int WeltanoSealFreeMemroy(IntPtr data);
        /// <summary>
        /// 获取实例对象
        /// </summary>
        /// <returns></returns>
        public static WeltanoInterop Get()
        {
            // Created on the first call and reused after that. The implicit constructor does
            // nothing, so creating the instance loads no native library by itself.
            if (_Singleton == null)
            {
                _Singleton = new WeltanoInterop();
            }
            return _Singleton;
        }
        /// <summary>
        /// 通过证书的key的key来匹配是否有符合的印章
        /// </summary>
        /// <param name="cert">证书对象</param>
        /// <returns></returns>
        public bool GetSealFromDevice(WeltanoPkiLib.Certificate cert, int type,ref System.Collections.Generic.Dictionary<int, byte[]> sealInfo)
        {
            // The seal type is handed to the cloud key wrapper before any device is opened, so
            // that wrapper's singleton is created and its library loaded here if this is the first
            // use. If the export was not bound, this throws before any native handle is taken.
            WeltanoTALRARIAInterop.Get().SetUseSealType(type);
            // The device set handle owns the enumeration. It is released with
            // WeltanoPKICryptoFreeDevices at the end, and also on the early return when a
            // certificate cannot be built.
            IntPtr hDeviceSet = WeltanoInterop.WeltanoPKICryptoGetAllDevices(-1, 0);
            // Without a device set nothing can be searched. This and a failed certificate build
            // are the only paths that return false, which lets GetSeal go on to its next attempt.
            if (hDeviceSet == IntPtr.Zero)//为空
            {
                return false;
            }
            // Set once a keypair's first certificate equals the caller's certificate.
            bool match = false;
            // The library also returns 0 on failure. A count of 0 skips the loops, and the method
            // still returns true with nothing stored.
            int devCount = WeltanoInterop.WeltanoPKICryptoGetDeviceCount(hDeviceSet);
            for (int i = 0; i < devCount; i++)
            {
                // A null device handle is skipped, and nothing is freed for it.
                IntPtr hDevice = WeltanoInterop.WeltanoPKICryptoGetDevice(hDeviceSet, i);
                if (!hDevice.Equals(IntPtr.Zero))//不为空
                {
                    // The keypairs on the device are tried in index order. A failed count returns
                    // 0, and the device is then freed without a search.
                    int KeyPairCount = WeltanoInterop.WeltanoPKICryptoGetKeypairCount(hDevice);
                    for (int j = 0; j < KeyPairCount; j++)
                    {
                        IntPtr hKey = WeltanoInterop.WeltanoPKICryptoGetKeypair(hDevice, j);
                        if (!hKey.Equals(IntPtr.Zero))
                        {
                            // The caller's certificate is re-encoded for every keypair. Encode(3)
                            // is cast to string and turned into bytes with the system default code
                            // page, the same way signHash and GetStaffSeal build their input.
                            byte[] certbin = System.Text.Encoding.Default.GetBytes((string)cert.Encode(3));
                            {
                                // The unmanaged buffer holds exactly the encoded bytes with no
                                // terminator added; the length is passed separately to
                                // WeltanoPKICertNewCert.
                                IntPtr pData = Marshal.AllocHGlobal(certbin.Length);
                                if (pData == IntPtr.Zero)
                                {
                                    continue;
                                }
                                Marshal.Copy(certbin, 0, pData, certbin.Length);
                                // From here on hCert has to be freed on every branch, and each
                                // comparison outcome below frees it with WeltanoPKICertFreeCert.
                                IntPtr hCert = WeltanoInterop.WeltanoPKICertNewCert(pData, certbin.Length);
                                // A certificate that cannot be built ends the whole search. Every
                                // handle held at this point is released in reverse order of
                                // acquisition and false is returned. Any pictures already stored
                                // by earlier devices stay in the dictionary.
                                if (hCert == IntPtr.Zero)
                                {
                                    Marshal.FreeHGlobal(pData);
                                    WeltanoInterop.WeltanoPKICryptoFreeKeypair(hKey);
                                    WeltanoInterop.WeltanoPKICryptoFreeDevice(hDevice);
                                    WeltanoInterop.WeltanoPKICryptoFreeDevices(hDeviceSet);
                                    return false;
                                }
                                // The buffer is released once WeltanoPKICertNewCert has returned a
                                // handle; only the handle is kept.
                                Marshal.FreeHGlobal(pData);
                                IntPtr hCert1 = IntPtr.Zero;
                                // Only the certificate at index 0 of the keypair is compared. A
                                // keypair that holds the caller's certificate at another index
                                // does not match.
                                int ret = WeltanoInterop.WeltanoPKICryptoGetCertificate(hKey, 0, out hCert1);
                                // Only the certificate was needed from the keypair, so it is freed
                                // here on every path; the seal work below uses the device handle.
                                WeltanoInterop.WeltanoPKICryptoFreeKeypair(hKey);

                                // If no certificate could be fetched, hCert1 is never used, so the
                                // else branch frees only hCert.
                                if (ret == WELTANO_PKI_SUCCESS)//成功
                                {
                                    // WeltanoPKICertEqual gives a nonzero value for equal
                                    // certificates. Both handles are freed at once, because the
                                    // seal lookup below works from the device handle only.
                                    if (WeltanoInterop.WeltanoPKICertEqual(hCert, hCert1) != 0)//成功
                                    {
                                        WeltanoInterop.WeltanoPKICertFreeCert(hCert);
                                        WeltanoInterop.WeltanoPKICertFreeCert(hCert1);
                                        match = true;
                                        // The seal store is opened on the device that holds the
                                        // matching keypair. That device stays open until it is
                                        // freed after the keypair loop.
                                        IntPtr sealHandle = WeltanoInterop.WeltanoSealCreateHandle(hDevice);
                                        if (sealHandle != IntPtr.Zero)
                                        {
                                            int sealCount = -1;
                                            // Records are read only when the count call succeeds
                                            // and reports more than zero.
                                            ret = WeltanoInterop.WeltanoSealGetCount(sealHandle, out sealCount);
                                            if (ret == WELTANO_SEAL_SUCCESS)//成功
                                            {
                                                // With zero seals nothing is stored and no break is
                                                // taken. The search then goes on with the next
                                                // keypair and the remaining devices.
                                                if (sealCount > 0)
                                                {
                                                    int sealId = 0;
                                                    IntPtr sealName = IntPtr.Zero;
                                                    int sealNameLen = -1;
                                                    // Records are indexed from 0 to sealCount - 1; for a
                                                    // sealCount of 3 the loop reads indexes 0, 1 and 2.
                                                    for (int k = 0; k < sealCount; k++)
                                                    {
                                                        // The record supplies the seal ID used to fetch the
                                                        // picture. The UTF-8 name is not used and is
                                                        // released straight away.
                                                        ret = WeltanoInterop.WeltanoSealGetInfor(sealHandle, k, out sealId, out sealName, out sealNameLen);
                                                        // A record that cannot be read is skipped, and the
                                                        // loop moves to the next index.
                                                        if (ret == WELTANO_SEAL_SUCCESS)
                                                        {
                                                            //成功
                                                            WeltanoInterop.WeltanoSealFreeMemroy(sealName);
                                                            IntPtr sealPicture = IntPtr.Zero;
                                                            int sealPictureLen = 0;
                                                            // Picture memory belongs to the seal library. It
                                                            // must be copied out before WeltanoSealFreeMemroy is
                                                            // called on it.
                                                            ret = WeltanoInterop.WeltanoSealGetPicture(sealHandle, sealId, out sealPicture, out sealPictureLen);
                                                            // A picture that cannot be read is skipped, and the
                                                            // next record is tried.
                                                            if (ret == WELTANO_SEAL_SUCCESS)//成功
                                                            {
                                                                // The copy length comes from the library: a
                                                                // sealPictureLen of 2048 yields a 2048-byte array
                                                                // holding the picture as returned.
                                                                byte[] data = new byte[sealPictureLen];
                                                                Marshal.Copy(sealPicture, data, 0, sealPictureLen);
                                                                WeltanoInterop.WeltanoSealFreeMemroy(sealPicture);
                                                                // Every picture is stored under the same key, the
                                                                // seal type, so a later picture of the same type
                                                                // replaces an earlier one.
                                                                sealInfo[type] = data;
                                                            }

                                                        }
                                                    }
                                                    // The seal store is closed once every record has
                                                    // been read.
                                                    WeltanoInterop.WeltanoSealFreeHandle(sealHandle);
                                                    // match is already true on this path, so the break
                                                    // leaves the keypair loop for this device. The
                                                    // device is still freed below and the outer loop
                                                    // goes on, so a later device with a match can
                                                    // replace the picture stored under type.
                                                    if (match)
                                                    {
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        WeltanoInterop.WeltanoPKICryptoFreeKeypair(hKey);
                                                    }
                                                }

                                            }
                                            // A store whose count could not be read, or that holds
                                            // no seal, is closed here; one with seals was closed
                                            // above and left the loop.
                                            WeltanoInterop.WeltanoSealFreeHandle(sealHandle);
                                        }
                                    }
                                    else
                                    {
                                        // The certificates differ, so both handles are freed and
                                        // the next keypair is tried.
                                        WeltanoInterop.WeltanoPKICertFreeCert(hCert);
                                        WeltanoInterop.WeltanoPKICertFreeCert(hCert1);
                                    }
                                }
                                else
                                {
                                    // No certificate came back from the keypair, so only the
                                    // caller's rebuilt certificate is freed.
                                    WeltanoInterop.WeltanoPKICertFreeCert(hCert);
                                }
                            }
                        }
                    }
                    // Each device handle is freed after all its keypairs have been tried, whether
                    // or not one matched.
                    WeltanoInterop.WeltanoPKICryptoFreeDevice(hDevice);
                }
            }
            // The device set is freed last, after every device handle taken from it.
            WeltanoInterop.WeltanoPKICryptoFreeDevices(hDeviceSet);
            // true means only that devices could be enumerated, not that a seal was found. Callers
            // must look in the dictionary to see whether anything was stored.
            return true;
        }
        /// <summary>
        /// 使用证书对应的签名密钥对原文进行数字签名
        /// </summary>
        /// <param name="cert">证书对象</param>
        /// <param name="hash">需要进行签名的原文</param>
        /// <returns>Base64编码的签名数据，失败返回null</returns>
        public string signHash(WeltanoPkiLib.Certificate cert, byte[] hash)
        {
            // The certificate is rebuilt natively the same way GetSealFromDevice does it: the
            // Encode(3) text is converted to default-code-page bytes.
            byte[] certbin = System.Text.Encoding.Default.GetBytes((string)cert.Encode(3));
            IntPtr pData = Marshal.AllocHGlobal(certbin.Length);
            if (pData == IntPtr.Zero)
            {
                // A zero buffer pointer returns null before any native handle exists.
                return null;
            }
            Marshal.Copy(certbin, 0, pData, certbin.Length);
            // A failed build returns null after the buffer is released. On success the buffer is
            // freed right away and only the handle is kept.
            IntPtr hCert = WeltanoPKICertNewCert(pData, certbin.Length);
            if (hCert == IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pData);
                return null;
            }
            Marshal.FreeHGlobal(pData);
            // The keypair is searched for across all devices, for the signing purpose. The null
            // password is marshalled as a null pointer.
            IntPtr hKey = WeltanoPKICertGetCertKeyPair(hCert, WELTANO_PKI_SEARCH_KEYPAIR_FLAG_DEVICE, WELTANO_PKI_CERT_PURPOSE_SIGN, null);
            // The certificate handle is not used for signing, so it is released before the keypair
            // result is checked. A null keypair then returns null with nothing left to free.
            WeltanoPKICertFreeCert(hCert);
            if (hKey == IntPtr.Zero)
            {
                return null;
            }
            int algo;
            // Match returns 1 when the certificate satisfies the expression. An SM2 certificate is
            // signed with algorithm 25, and every other result, including a failed match, selects
            // algorithm 4.
            if (cert.Match("Algorithm='SM2'") == 1)
            {
                algo = 25;
            }
            else
            {
                algo = 4;
            }
            IntPtr sign;
            int signLen;
            // No parameter block is passed, and the whole hash array is signed with its own
            // length; a 32-byte input passes a hashLen of 32.
            int ret = WeltanoPKICryptoSignHash(hKey, algo, null, hash, hash.Length, out sign, out signLen);
            // The keypair is freed before the result is checked, so both outcomes release it.
            WeltanoPKICryptoFreeKeypair(hKey);
            if (ret != WELTANO_PKI_SUCCESS)
            {
                // On failure no signature buffer is read, and the keypair has already been freed,
                // so nothing else needs releasing.
                return null;
            }
            // signLen from the library sizes the managed copy; a signLen of 64 gives a 64-byte
            // array.
            Byte[] signdata = new Byte[signLen];
            // The signature buffer is owned by the crypto library, so it is copied out first and
            // then released with WeltanoPKICryptoFreeMemory.
            Marshal.Copy(sign, signdata, 0, signLen);
            WeltanoPKICryptoFreeMemory(sign);
            // The copied signature is Base64 encoded with flag 1 by a new UtilitiesClass instance
            // and returned as text.
            return new WeltanoPkiLib.UtilitiesClass().Base64Encode(signdata, 1);
        }
    }

}
