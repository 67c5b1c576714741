/*
 * Wires components by reflection. When an Entity_Link subclass wakes, it scans every loaded
 * MonoBehaviour, inactive ones included, for fields marked EntityLink with that subclass. Into
 * each it copies the value of the link's public field of the given name. A name matching no public
 * field makes GetField return null, and the copy then throws.
 */
using UnityEngine;
using System.Reflection;

namespace CalraTec.Entity
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class EntityLinkAttribute : System.Attribute
	{
		public System.Type tLink;
		public string sName;
		
		public EntityLinkAttribute( System.Type tLink, string sName )
		{
			this.tLink = tLink;
			this.sName = sName;
		}
	}
	
	public class Entity_Link : MonoBehaviour
	{
		//------------------------------------------------------------------
		// Monobehaviour Functions
		//------------------------------------------------------------------
		private void Awake()
		{
			System.Type tThis = GetType();
			foreach( MonoBehaviour oBehaviour in Resources.FindObjectsOfTypeAll( typeof( MonoBehaviour ) ) )
				foreach( FieldInfo oField in oBehaviour.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
					foreach( EntityLinkAttribute oLink in oField.GetCustomAttributes( typeof( EntityLinkAttribute ), true ) )
						if( oLink.tLink == tThis )
							oField.SetValue( oBehaviour, tThis.GetField( oLink.sName ).GetValue( this ) );
		}
	}
}
