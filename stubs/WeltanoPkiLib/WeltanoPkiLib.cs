// Stand-in for the PKI COM library's interop (WeltanoPkiLib), which needs COM and the vendor's
// install: a certificate read from a certificate file (PEM or DER), and Base64 encoding.
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace WeltanoPkiLib
{
    public class Certificate
    {
        private readonly X509Certificate2 _certificate;

        public Certificate(string file)
        {
            _certificate = new X509Certificate2(file);
        }

        /// <summary>3: the certificate as PEM text, as the native libraries receive it.</summary>
        public object Encode(int type)
        {
            if (type != 3) throw new ArgumentException("Only the PEM encoding (3) is served here.", nameof(type));
            return "-----BEGIN CERTIFICATE-----\n"
                + Convert.ToBase64String(_certificate.RawData, Base64FormattingOptions.InsertLineBreaks)
                + "\n-----END CERTIFICATE-----\n";
        }

        /// <summary>1 when the certificate fits an expression such as Algorithm='SM2', else 0.</summary>
        public int Match(string expr)
        {
            var m = Regex.Match(expr, @"^\s*Algorithm\s*=\s*'([^']*)'\s*$", RegexOptions.IgnoreCase);
            return m.Success && string.Equals(m.Groups[1].Value, Algorithm, StringComparison.OrdinalIgnoreCase) ? 1 : 0;
        }

        /// <summary>The key's algorithm: RSA, SM2 (an EC key on the SM2 curve) or ECC.</summary>
        private string Algorithm
        {
            get
            {
                var key = _certificate.PublicKey;
                if (key.Oid.Value == "1.2.840.113549.1.1.1") return "RSA";
                // the DER of the SM2 curve's object identifier, 1.2.156.10197.1.301
                var sm2 = new byte[] { 0x06, 0x08, 0x2A, 0x81, 0x1C, 0xCF, 0x55, 0x01, 0x82, 0x2D };
                return key.EncodedParameters.RawData.SequenceEqual(sm2) ? "SM2" : "ECC";
            }
        }
    }

    public class UtilitiesClass
    {
        /// <summary>flag 1: one line; otherwise broken into lines of 76 characters.</summary>
        public string Base64Encode(byte[] data, int flag)
        {
            return Convert.ToBase64String(data, flag == 1 ? Base64FormattingOptions.None : Base64FormattingOptions.InsertLineBreaks);
        }
    }
}
