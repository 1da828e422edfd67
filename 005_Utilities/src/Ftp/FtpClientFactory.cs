using FluentFTP;
using System;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;

namespace Utilities.Ftp
{
    /// <summary>
    /// Singleton factory class provides a creation different kinds of FTP client object from different libraries
    /// Libraries used are FluentFTP and SSH.NET
    /// </summary>
    public class FtpClientFactory
    {
        /// <summary>
        /// Gets a static instance of factory object
        /// </summary>
        public static FtpClientFactory Instance => mInstance.Value;

        /// <summary>
        /// Default c-tor protected
        /// </summary>
        protected FtpClientFactory()
        { }

        /// <summary>
        /// Gets a FTP client object such a-callable of must parameters
        /// </summary>
        /// <param name="type">Type of object to be created: FtpClientType.Ftp, FtpClientType.FtpS, FtpClientType.SFtp</param>
        /// <param name="host">Host or IP address of FTP resource</param>
        /// <param name="user">User name to access to FTP resource</param>
        /// <param name="pwd">Password for user to access to FTP resource</param>
        /// <param name="port">Port where FTP resource listening. If the value is not set the port will assign according to FTP type</param>
        /// <param name="mode">FTP Mode for: active or passive</param>
        /// <param name="encryption">Encryption for FTP. Only for FtpClientType.FtpS. Allowed values:
        /// FtpEncryptionMode.None - none encryption,
        /// FtpEncryptionMode.Auto,
        /// FtpEncryptionMode.Explicit,
        /// FtpEncryptionMode.Implicit</param>
        /// <param name="sslProtocols">SslProtocols for FtpClientType.FtpS. Allowed types:
        /// SslProtocols.None - no secure protocol - no secure FTP connection
        /// SslProtocols.Default,
        /// SslProtocols.Ssl3,
        /// SslProtocols.Tls,
        /// SslProtocols.Tls11,
        /// SslProtocols.Tls12</param>
        /// <param name="validCertificates">String array with valid CA certificate. Only for FtpClientType.FtpS</param>
        /// <param name="clientCertificates">X509Certificate2Collection that provides client authentication certificate if server requires certificates. Only for FtpClientType.FtpS</param>
        public IBasicFtpClient GetClient(FtpClientType type, string host, string user, string pwd, int? port = null,
            FtpDataConnectionType? mode = null,
            FtpEncryptionMode encryption = FtpEncryptionMode.None, SslProtocols sslProtocols = SslProtocols.None,
            OptionalValueStruct<IEnumerable<string>> validCertificates = default,
            OptionalValueStruct<IEnumerable<X509Certificate2>> clientCertificates = default)
        {
            // Plain Ftp ignores the encryption, protocol and certificate arguments and forces no
            // encryption, so passing them for this type has no effect. SFtp uses only host,
            // credentials and port.
            return type switch
            {
                FtpClientType.Ftp => new FtpClientWrapper(host, user, pwd, port, mode, FtpEncryptionMode.None,
                    SslProtocols.None, null, null),
                FtpClientType.FtpS => new FtpClientWrapper(host, user, pwd, port, mode, encryption, sslProtocols,
                    validCertificates.ReduceAllowingNull(null),
                    clientCertificates.ReduceAllowingNull(null)),
                FtpClientType.SFtp => new SFtpClientWrapper(host, user, pwd, port),
                _ =>
                    throw new ArgumentException("type is not set to valid FtpClientType value"),
            };
        }

        /// <summary>
        /// Lazy gives thread-safe creation by default, so concurrent first calls to Instance share
        /// one factory.
        /// </summary>
        private static readonly Lazy<FtpClientFactory> mInstance = new Lazy<FtpClientFactory>(() =>
            new FtpClientFactory());
    }
}
