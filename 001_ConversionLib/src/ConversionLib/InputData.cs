/*
 * Holds the conversion form's settings and raises PropertyChanged when any of them changes. Each
 * setter compares with the stored value first and notifies only on a real change. Four properties
 * carry XmlIgnore and are skipped by XmlSerializer, while the others are written out with the
 * object. The three option lists supply fixed ID and Description pairs for choices.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ConversionLib
{
    [Serializable]
	public class InputData : INotifyPropertyChanged
	{
        //Declarations-------------------------------------------------
        private byte _FileCounter;
        private DateTime _CurrentDate;
        private string _OrgFormat;
        private string _FileCategory;
        private string _FileName;
        private string _FileNameOutput;                
        private string _LclInstrm;
        private string _OrgName;
        private string _IBAN;
        private string _FlatSubCategory;
        //End of shared declarations------------------------------------

        public byte FileCounter
        {
            get { return _FileCounter; }
            set
            {
                // Setting the same value again raises no event; FileCounter is a byte, so its
                // values run from 0 to 255.
                if (value != _FileCounter)
                {
                    _FileCounter = value;
                    NotifyPropertyChanged("FileCounter");
                }
            }
        }

        public DateTime CurrentDate
        {
            get { return _CurrentDate; }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so a value with the same
                // ticks but another Kind raises no event.
                if (value != _CurrentDate)
                {
                    _CurrentDate = value;
                    NotifyPropertyChanged("CurrentDate");
                }
            }
        }

        /// <summary>
        /// XmlIgnore keeps OrgFormat, FileCategory, FileName and FileNameOutput out of XML output
        /// and input, so they exist only in memory.
        /// </summary>
        [XmlIgnore]
        public string OrgFormat
        {
            get { return _OrgFormat; }
            set
            {
                // Strings compare by value, so assigning an equal but separate string raises
                // nothing, while changing null to an empty string does raise.
                if (value != _OrgFormat)
                {
                    _OrgFormat = value;
                    NotifyPropertyChanged("OrgFormat");
                }
            }
        }

        [XmlIgnore]
        public string FileCategory
        {
            get { return _FileCategory; }
            set
            {
                if (value != _FileCategory)
                {
                    _FileCategory = value;
                    NotifyPropertyChanged("FileCategory");
                }
            }
        }

        [XmlIgnore]
        public string FileName
        {
            get { return _FileName; }
            set
            {
                if (value != _FileName)
                {
                    _FileName = value;
                    NotifyPropertyChanged("FileName");
                }
            }
        }

        [XmlIgnore]
        public string FileNameOutput
        {
            get { return _FileNameOutput; }
            set
            {
                if (value != _FileNameOutput)
                {
                    _FileNameOutput = value;
                    NotifyPropertyChanged("FileNameOutput");
                }
            }
        }
        /// <summary>
        /// Unlike the four properties above, this one, OrgName, IBAN, FlatSubCategory, FileCounter
        /// and CurrentDate have no XmlIgnore and are serialized.
        /// </summary>
        public string LclInstrm
        {
            get
            {
                return _LclInstrm;
            }
            set
            {
                if(value != _LclInstrm)
                {
                    _LclInstrm = value;
                    // The name passed must match the property name exactly, or listeners that
                    // check for it miss the change.
                    NotifyPropertyChanged("LclInstrm");
                }
            }
        }
        public string OrgName
        {
            get
            {
                return _OrgName;
            }
            set
            {
                if (value != _OrgName)
                {
                    _OrgName = value;
                    NotifyPropertyChanged("OrgName");
                }
            }
        }

        public string IBAN
        {
            get { return _IBAN; }
            set
            {
                if (value != _IBAN)
                {
                    _IBAN = value;
                    NotifyPropertyChanged("IBAN");
                }
            }
        }

        /// <summary>
        /// A new list is built on every read, so edits to a returned list are lost; ID 0 is
        /// described as flat to .xml and ID 1 as .xml to flat.
        /// </summary>
        public List<FileCategoryOption> FileCategoryList
        {
            get
            {
                return new List<FileCategoryOption> 
                {
                   new FileCategoryOption { ID = "0", Description = "Μετατροπή flat σε .xml"},
                   new FileCategoryOption { ID = "1", Description = "Μετατροπή .xml  σε flat" }
                };
            }
        }

        public class FileCategoryOption
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }

        public string FlatSubCategory
        {
            get { return _FlatSubCategory; }
            set
            {
                if (value != _FlatSubCategory)
                {
                    _FlatSubCategory = value;
                    NotifyPropertyChanged("FlatSubCategory");
                }
            }
        }

        /// <summary>
        /// Also rebuilt on each read, with IDs 0 and 1 each paired with a Greek description.
        /// </summary>
        public List<FlatSubCatOption> FlatSubCatList
        {
            get
            {
                return new List<FlatSubCatOption> 
                {
                   new FlatSubCatOption { ID = "0", Description = "Εντολές"},
                   new FlatSubCatOption { ID = "1", Description = "Χρεώσεις" }
                };
            }
        }

        public class FlatSubCatOption
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }


        /// <summary>
        /// IDs 0 and 1 map to CORE and B2B, the same two words that BasicValidator.Product accepts.
        /// </summary>
        public List<LclInstrmOption> LclInstrmList
        {            
            get
            {
                return new List<LclInstrmOption> 
                {
                   new LclInstrmOption { ID = "0", Description = "CORE"},
                   new LclInstrmOption { ID = "1", Description = "B2B" }
                };               
            }
        }

        public class LclInstrmOption
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }
        


        //Notify property change
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no one has subscribed; the null check prevents calling an empty
        /// event.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
	}
}
