/*
 * Looks up sample path information for a printer number from an XML file in the application's base
 * directory. The first GetPathInfo call creates one shared SampleInfo. Its constructor loads the
 * file named by the library configuration and collects one SamplePathInfo per SamplePath element,
 * and later calls reuse that list without rereading the file. When the name is empty, the file is
 * absent or no SampleInfo element exists, the list stays empty and every lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DalleTro.Sample
{
    public class SampleInfo
    {
        private const string TAG_SampleInfo = "SampleInfo";
        /// <summary>
        /// Shared instance that GetPathInfo fills on first use; it stays null until the first
        /// lookup.
        /// </summary>
        private static SampleInfo mSampleInfo;
        private List<SamplePathInfo> mSamplePathInfos;


        public SampleInfo()
        {
            this.mSamplePathInfos = new List<SamplePathInfo>();
            this.LoadSampleInfo( DalleTro.LibraryConfiguration.Default.SampleInfoFileName );
        }


        /// <summary>
        /// Returns the first entry whose PrinterNo equals printerNo, so a later entry with the same
        /// number is never returned; returns null when nothing matches.
        /// </summary>
        public static SamplePathInfo GetPathInfo( int printerNo )
        {
            if( SampleInfo.mSampleInfo == null )
            {
                mSampleInfo = new SampleInfo();
            }

            SamplePathInfo result = null;
            foreach( SamplePathInfo pathInfo in  SampleInfo.mSampleInfo.mSamplePathInfos)
            {
                if( pathInfo.PrinterNo == printerNo )
                {
                    result = pathInfo;
                    break;
                }
            }

            return result;
        }


        #region 読み込み
        private void LoadSampleInfo( string fileName )
        {
            if( string.IsNullOrEmpty( fileName ) )
            {
                return;
            }


            // The file name is resolved against the application base directory, not the current
            // working directory.
            string appPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            string filePath = Path.Combine( appPath, fileName );
            if( File.Exists( filePath ) == false )
            {
                return;
            }

            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            settings.CheckCharacters = true;
            settings.ConformanceLevel = System.Xml.ConformanceLevel.Document;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;
            settings.ProhibitDtd = true;

            System.Xml.XmlReader reader = System.Xml.XmlReader.Create( filePath, settings );
            // From the reader's starting position this moves to the first SampleInfo element
            // anywhere in the document; without one, nothing is read and the list stays empty.
            if( reader.ReadToDescendant( SampleInfo.TAG_SampleInfo ) == true )
            {
                this.ReadSampleInfo( reader );
            }
            reader.Close();
        }


        private void ReadSampleInfo( System.Xml.XmlReader reader )
        {
            if( reader.IsStartElement( SampleInfo.TAG_SampleInfo ) == false )
            {
                reader.ReadToDescendant( SampleInfo.TAG_SampleInfo );
            }

            reader.ReadStartElement( SampleInfo.TAG_SampleInfo );
            // Works like PrinterSpeedInfo.Read: SamplePath children are parsed by
            // SamplePathInfo.Read and appended in document order, any other node is stepped over
            // one node at a time, and the loop ends at the SampleInfo end tag or at end of input.
            while( true )
            {
                if( ( reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Name == SampleInfo.TAG_SampleInfo ) || reader.EOF == true )
                {
                    break;
                }

                if( reader.IsStartElement() == true )
                {
                    switch( reader.Name )
                    {
                        case "SamplePath":
                            {
                                var pathInfo = SamplePathInfo.Read( reader );
                                this.mSamplePathInfos.Add( pathInfo );
                            }
                            break;

                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            reader.ReadEndElement();
        }
        #endregion
    }
}
