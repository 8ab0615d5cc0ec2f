/*
 * Keeps named database connection settings in the application's user settings and builds live
 * connections from them. The Connections dictionary and the CurrentConnection name both live in
 * Properties.Settings, and each change that takes effect is saved right away. Export and import
 * move the dictionary through an XML file wrapped in a ConnectionSettings element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using DataSpot.Data;

namespace DataSpot.Util
{
    public static class ConnectionManager
    {
        public static string DefaultConnectionName
        {
            get { return Properties.Settings.Default.CurrentConnection; }
        }

        public static ConnectionDictionary Connections
        {
            get
            {
                // Created on first access, so callers never get a null dictionary.
                if (Properties.Settings.Default.ConnectionSettings == null)
                    Properties.Settings.Default.ConnectionSettings = new ConnectionDictionary();
                return Properties.Settings.Default.ConnectionSettings;
            }
        }

        public static DatabaseConnection GetConnection(string name)
        {
            if (Connections.ContainsKey(name))
            {
                var settings = Connections[name];
                try
                {
                    return DatabaseConnectionFactory.CreateConnection(name, settings);
                }
                catch (Exception err)
                {
                    // Factory failures are shown to the user rather than thrown. Callers therefore
                    // get null both for an unknown name and for a failed creation.
                    MessageBox.Show("There was an error getting the connection named: " + name + Environment.NewLine + err.Message, "Connection Error");
                }
            }
            return null;
        }

        public static void SelectConnection(string name)
        {
            Properties.Settings.Default.CurrentConnection = name;

            Properties.Settings.Default.Save();
        }

        public static void AddConnection(DatabaseConnectionSettings settings)
        {
            // Keyed by the settings' own Name, so an existing entry with that name is overwritten.
            Connections[settings.Name] = settings;
            Properties.Settings.Default.Save();
        }

        public static bool RemoveConnection(string name)
        {
            var itemRemoved = Connections.Remove(name);
            if (itemRemoved)
            {
                // Clearing the current name keeps DefaultConnectionName from pointing at a removed
                // entry.
                if (name == DefaultConnectionName)
                    Properties.Settings.Default.CurrentConnection = "";
                Properties.Settings.Default.Save();
            }
            return itemRemoved;
        }

        public static bool ChangeConnection(string name, DatabaseConnectionSettings settings)
        {
            if (Connections.ContainsKey(name))
            {
                // Unlike AddConnection, the key comes from the name argument, not settings.Name.
                // Unknown names are not added.
                Connections[name] = settings;
                Properties.Settings.Default.Save();
                return true;
            }
            return false;
        }

        public static void ExportConnections(string fileName)
        {
            using (var xw = XmlWriter.Create(fileName))
            {
                xw.WriteStartElement("ConnectionSettings");
                Connections.WriteXml(xw);
                xw.WriteEndElement();
            }
        }

        public static void ImportConnections(string fileName)
        {
            ConnectionDictionary c = new ConnectionDictionary();
            using (var xr = XmlReader.Create(fileName))
            {
                while (xr.Read())
                {
                    // Skips ahead to the first ConnectionSettings element, the wrapper that
                    // ExportConnections writes, so ReadXml starts from there.
                    if (xr.Name == "ConnectionSettings")
                        break;
                }
                c.ReadXml(xr);
            }

            foreach (var key in c.Keys)
            {
                // Existing connections win: imported entries whose name is already present are
                // dropped.
                if (!Connections.ContainsKey(key))
                    Connections.Add(key, c[key]);
            }
            
            // Saved even when nothing was added.
            Properties.Settings.Default.Save();
        }

        internal static void UpgradeConnections()
        {
        }
    }
}
