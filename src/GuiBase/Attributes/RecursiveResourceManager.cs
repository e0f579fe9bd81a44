using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace DE.Velmerix.UniConf.GuiBase.Attributes
{
    /// <summary>
    /// Looks a text up in the resources of a type, then in those of its base types.
    /// </summary>
    public class RecursiveResourceManager
    {
        private readonly List<ResourceManager> managers = new List<ResourceManager>();

        public RecursiveResourceManager(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Assembly.GetManifestResourceNames().Contains(t.FullName + ".resources"))
                    managers.Add(new ResourceManager(t));
            }
        }

        /// <summary>
        /// The text of the first type that has the key, or null.
        /// </summary>
        public string GetString(string key)
        {
            foreach (ResourceManager rm in managers)
            {
                string text = rm.GetString(key);
                if (text != null)
                    return text;
            }
            return null;
        }
    }
}
