// Stand-in for WMI's Win32_OperatingSystem class (System.Management), compiled into the program only
// off Windows, where Mono's System.Management throws NotImplementedException. It is a plain stand-in
// of the Windows host, with only the members Program.IsWindows10 calls: one operating-system
// instance that reports Windows 10 (version 10.0, build 19045).
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    class ManagementClass : IDisposable
    {
        readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public IEnumerable GetInstances()
        {
            if (path != "Win32_OperatingSystem")
            {
                return new ManagementObject[0];
            }
            return new[]
            {
                new ManagementObject(new Dictionary<string, object> { { "Version", "10.0.19045" }, { "BuildNumber", "19045" } }),
            };
        }

        public void Dispose()
        {
        }
    }

    class ManagementObject
    {
        readonly Dictionary<string, object> properties;

        public ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName] => properties[propertyName];
    }
}
