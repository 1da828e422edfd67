/*
 * Builds an IWebProxy from settings and, in the first constructor, assigns it to a WebClient.
 * Every key is read from the section "Proxy <name>" first and, only when that read fails, from the
 * shared section "Proxy", so one proxy can override the common defaults key by key. Resolution
 * stops early: UseProxy off yields null, and UseDefaultProxy yields the system proxy. Only
 * otherwise is a WebProxy assembled from the address, credential and bypass settings. Without
 * settings, Parameters.Instance.Settings is used.
 */
using System;
using System.Net;
using log4net;
using System.Reflection;
using Utilities.Settings;

namespace Utilities.Net
{
    /// <summary>
    /// Helferklasse; kapselt die Proxy-Einrichtung und Berechtigung für eine <see cref="WebClient"/>-Instanz
    /// </summary>
    public class ProxyWrapper
    {
        /// <summary>
        /// Shared fallback section for every key that is missing from the named section.
        /// </summary>
        private const string secDefaultProxy = "Proxy";
        private const string iniUseProxy = "UseProxy";
        private const string iniUseDefaultProxy = "UseDefaultProxy";
        private const string iniAddress = "Address";
        private const string iniUseDefaultCredentials = "DefaultCredentials";
        private const string iniUser = "User";
        private const string iniPassword = "Password";
        private const string iniBypassProxyOnLocal = "BypassProxyOnLocal";
        private const string iniBypassList = "BypassList";

        /// <summary>
        /// der verwendete Proxy
        /// </summary>
        public IWebProxy Proxy { get; }

        /// <summary>
        /// Konstruktor;
        /// holt die Werte aus den übergebenen Einstellungen bzw. aus <see cref="Parameters.Instance"/>
        /// </summary>
        /// <param name="wc">die <see cref="WebClient"/>-Instanz, der der Proxy zugewiesen werden soll</param>
        /// <param name="proxyName">der Name des Proxy in den Einstellungen</param>
        /// <exception cref="ArgumentNullException"></exception>
        public ProxyWrapper(WebClient wc, string proxyName, ISettings settings)
        {
            if (wc == null)
                throw new ArgumentNullException(nameof(wc));

            this.Proxy = CreateProxy(proxyName, settings);
            // A null proxy leaves the client's existing Proxy as it is.
            if (Proxy != null)
                wc.Proxy = Proxy;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="proxyName">der Name des Proxy in den Einstellungen</param>
        public ProxyWrapper(string proxyName, ISettings settings)
        {
            this.Proxy = CreateProxy(proxyName, settings);
        }

        protected static IWebProxy CreateProxy(string proxyName, ISettings settings)
        {
            // For proxyName "web" this gives the section "Proxy web".
            var sectionName = $"Proxy {proxyName}";
            settings ??= Parameters.Instance.Settings;

            if (!settings.GetBoolean(sectionName, iniUseProxy, out var useProxy))
                settings.GetBoolean(secDefaultProxy, iniUseProxy, out useProxy);
            // Returning null here makes the WebClient constructor skip assigning a proxy.
            if (!useProxy)
            {
                log.Debug("no proxy in use for " + proxyName);
                return null;
            }

            if (!settings.GetBoolean(sectionName, iniUseDefaultProxy, out var useDefaultProxy))
                settings.GetBoolean(secDefaultProxy, iniUseDefaultProxy, out useDefaultProxy);
            if (useDefaultProxy)
            {
                var webProxy = WebRequest.GetSystemWebProxy();
                // If no system proxy is available, execution falls through to the custom proxy
                // below.
                if (webProxy != null)
                {
                    log.Debug("using default proxy for " + proxyName);
                    return webProxy;
                }
            }
            log.Debug("using custom proxy for " + proxyName);
            var p = new WebProxy();
            if (!settings.GetString(sectionName, iniAddress, out var address))
                settings.GetString(secDefaultProxy, iniAddress, out address);
            // new Uri throws when the resolved address is null or not a valid absolute URI, so a
            // custom proxy needs an Address in one of the two sections.
            p.Address = new Uri(address);
            log.Debug($"  Address = {p.Address}");
            // The trailing true is passed as the default, so default credentials apply unless a
            // section switches them off.
            if (!settings.GetBoolean(sectionName, iniUseDefaultCredentials, out var defaultCredentials, true))
                settings.GetBoolean(secDefaultProxy, iniUseDefaultCredentials, out defaultCredentials, true);
            p.UseDefaultCredentials = defaultCredentials;
            log.Debug($"  UseDefaultCredentials = {defaultCredentials}");
            // User and password are read and applied only when default credentials are switched
            // off.
            if (!defaultCredentials)
            {
                if (!settings.GetString(sectionName, iniUser, out var user))
                    settings.GetString(secDefaultProxy, iniUser, out user);
                if (!settings.GetString(sectionName, iniPassword, out var pw))
                    settings.GetString(secDefaultProxy, iniPassword, out pw);
                p.Credentials = new NetworkCredential(user, pw);
                // The password is masked so it never reaches the log.
                log.Debug($"  Credentials = {user} / ***");
            }
            if (!settings.GetBoolean(sectionName, iniBypassProxyOnLocal, out var bypassProxyOnLocal))
                settings.GetBoolean(secDefaultProxy, iniBypassProxyOnLocal, out bypassProxyOnLocal);
            p.BypassProxyOnLocal = bypassProxyOnLocal;
            log.Debug($"  BypassProxyOnLocal = {bypassProxyOnLocal}");
            if (!settings.GetString(sectionName, iniBypassList, out var bypassList))
                settings.GetString(secDefaultProxy, iniBypassList, out bypassList);
            // A blank list leaves BypassList at the WebProxy's own default.
            if (!string.IsNullOrWhiteSpace(bypassList))
            {
                p.BypassList = bypassList.Split(new[] { '|', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                log.Debug($"  BypassList = {bypassList}");
            }
            return p;
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


    }

}
