/*
 * Gives a serializable dictionary from string keys to database connection settings its own named
 * type.
 */
using System;
using System.Xml.Serialization;

namespace DataSpot.Util
{
    [Serializable]
    public class ConnectionDictionary : SerializableDictionary<string, Data.DatabaseConnectionSettings>
    { }
}
