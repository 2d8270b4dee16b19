/*
 * Stores the user's preferred editor, set to an empty string rather than null.
 */
using System;
using System.Xml.Serialization;

namespace ConversionLib
{
    [Serializable]
    public class UserPreferences
    {
        
        public string PreferedEditor;

        public UserPreferences()
        {
            this.PreferedEditor = String.Empty;
        }
    }
}
