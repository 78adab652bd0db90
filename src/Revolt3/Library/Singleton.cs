using UnityEngine;

namespace Revolt3.Library
{
	/// <summary>
	/// A manager that lives once for the whole game: the first access finds it in the scene or
	/// creates it on its own GameObject, which is kept across scene loads.
	/// </summary>
	public class Singleton< T > : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance_ ;

		public static T Instance
		{
			get
			{
				if ( instance_ == null )
				{
					instance_ = ( T )FindObjectOfType( typeof( T ) );
					if ( instance_ == null )
					{
						instance_ = new GameObject( typeof( T ).Name ).AddComponent< T >( );
					}
					DontDestroyOnLoad( instance_.gameObject );
				}
				return instance_ ;
			}
		}
	}
}
