/*
 * Exercises the two interop classes: the cloud-key class looks up seals for a certificate, and the
 * other signs a hash with the certificate's key. Both read device, cloud and certificate files
 * from the folder named by the WELTANO_STUB_DATA environment variable.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Weltano;
using WeltanoPkiLib;
using Xunit;

namespace Tests
{
    public class PkiTests
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "pki");
        const string UsbCert = "devices/KEY001/keypairs/sign/cert.pem";
        const string StaffCert = "cloud/staff01/cert.pem";
        readonly WeltanoTALRARIAInterop _cloud = WeltanoTALRARIAInterop.Get();

        public PkiTests()
        {
            // The variable is process-wide, so each test instance sets it again after a test that
            // pointed it elsewhere.
            Environment.SetEnvironmentVariable("WELTANO_STUB_DATA", Data);
        }

        static Certificate Cert(string file) => new Certificate(Path.Combine(Data, file));

        [Fact]
        public void GetSealTakesTheCloudStaffSealFirst()
        {
            // With a staff certificate the seal comes back under key 0. Its bytes are the text
            // file's content encoded as UTF-16 (Encoding.Unicode).
            _cloud.MountAllCloudKeyWithNoLogin("{\"appId\":\"bid-editor\"}");
            Assert.True(_cloud.GetSeal(Cert(StaffCert)));
            Assert.Equal(new[] { 0 }, _cloud.m_sealInfo.Keys);
            Assert.Equal(File.ReadAllText(Path.Combine(Data, "cloud/staff01/1/2.txt")), Encoding.Unicode.GetString(_cloud.m_sealInfo[0]));
        }

        [Fact]
        public void GetSealReadsTheOrganisationSealsOfTheUsbKeyHoldingTheCertificate()
        {
            // The USB-key certificate gives its device's seal under key 1, as the PNG file's raw
            // bytes.
            _cloud.MountAllCloudKeyWithNoLogin("{}");
            Assert.True(_cloud.GetSeal(Cert(UsbCert)));
            Assert.Equal(new[] { 1 }, _cloud.m_sealInfo.Keys);
            Assert.Equal(File.ReadAllBytes(Path.Combine(Data, "devices/KEY001/seals/1/3_合同章.png")), _cloud.m_sealInfo[1]);
        }

        [Fact]
        public void AfterUnmountACertificateNoDeviceHoldsGetsNoSeal()
        {
            _cloud.MountAllCloudKeyWithNoLogin("{}");
            // After unmounting, GetSeal still returns true but finds no seal, and the last error
            // code becomes -3.
            _cloud.UnMountCloudKey();
            Assert.True(_cloud.GetSeal(Cert(StaffCert)));
            Assert.Empty(_cloud.m_sealInfo);
            Assert.Equal(-3, _cloud.GetCloudKeyLastErrorCode());
        }

        [Fact]
        public void GetSealFailsWhenNoDeviceCanBeEnumerated()
        {
            // An empty folder holds no devices to enumerate, so GetSeal returns false.
            Environment.SetEnvironmentVariable("WELTANO_STUB_DATA", User.NewFolder());
            Assert.False(_cloud.GetSeal(Cert(UsbCert)));
            Assert.Empty(_cloud.m_sealInfo);
        }

        [Fact]
        public void SignHashSignsWithTheKeyOfTheCertificate()
        {
            // The hash is SHA-256 of the UTF-8 text. The returned Base64 signature must verify as
            // RSA PKCS#1 with the certificate's public key.
            var hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("投标文件"));
            var signature = WeltanoInterop.Get().signHash(Cert(UsbCert), hash);
            var key = (RSA)new X509Certificate2(Path.Combine(Data, UsbCert)).PublicKey.Key;
            Assert.True(key.VerifyHash(hash, Convert.FromBase64String(signature), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            // The staff certificate has no device key pair, so no signature is returned.
            Assert.Null(WeltanoInterop.Get().signHash(Cert(StaffCert), hash));
            Assert.NotNull(WeltanoInterop.Get().signHash(Cert("devices/KEY002/keypairs/sign/cert.pem"), hash));
        }

        [Fact]
        public void TheCloudKeyRefusesAConfigThatIsNotAJsonObject()
        {
            // A config that is not a JSON object throws with this exact message and sets error
            // code -2.
            var refused = Assert.Throws<Exception>(() => _cloud.MountAllCloudKeyWithNoLogin("appId=bid-editor"));
            Assert.Equal("配置参数不是JSON对象", refused.Message);
            Assert.Equal(-2, _cloud.GetCloudKeyLastErrorCode());
            // The staff seal type is accepted with 1; an unknown type returns -4.
            Assert.Equal(1, _cloud.SetUseSealType(WeltanoTALRARIAInterop.USE_SEAL_TYPE_STAFF));
            Assert.Equal(-4, _cloud.SetUseSealType(7));
        }
    }
}
