// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A component that can be switched on and off (OnDisable).</summary>
	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if(isEnabled == value){
					return;
				}
				isEnabled = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if(!value && behaviour != null && behaviour.awoken && !destroyed && owner.activeInHierarchy){
					Messages.Send(behaviour, "OnDisable");
				}
			}
		}
	}
}
