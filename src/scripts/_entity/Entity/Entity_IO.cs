/*
 * Keeps the save data as XML in MonstaMosh.sav under the persistent data folder. On wake it loads
 * the file, or starts from fresh defaults when no file exists. Save writes the whole object back,
 * replacing the file, and every instance shares one static serializer.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

namespace MonstaMosh.Entity
{
	public class Entity_IO : MonoBehaviour
	{
		public Entity_IO_MonstaMosh oIO;
		
		private static XmlSerializer oSerializer = new XmlSerializer( typeof( Entity_IO_MonstaMosh ) );
		
		private static string sPath
		{
			get { return Path.Combine( Application.persistentDataPath, "MonstaMosh.sav" ); }
		}
		
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void Awake()
		{
			if( File.Exists( sPath ) )
			{
				// A file that does not parse makes Deserialize throw here, leaving oIO unset.
				using( FileStream oStream = File.OpenRead( sPath ) )
					oIO = (Entity_IO_MonstaMosh)oSerializer.Deserialize( oStream );
			}
			else
				oIO = new Entity_IO_MonstaMosh();
		}
		
		//------------------------------------------------------------------
		// Class Functions
		//------------------------------------------------------------------
		public void Save()
		{
			using( FileStream oStream = File.Create( sPath ) )
				oSerializer.Serialize( oStream, oIO );
		}
	}
}
