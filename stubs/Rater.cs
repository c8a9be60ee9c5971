// Stand-in for the maker's rate-the-app library (MIVEFEN.Rater): the store's rating prompt. There
// is no store here, so it never shows anything; it keeps whether it was initialised and counts
// the TryShowing calls for tests.
namespace MIVEFEN.Rater.Standard
{
	public class StandardRaterBase<T> where T : StandardRaterBase<T>, new()
	{
		static T instance;

		public bool Initialized;
		public int TryShowingCalls;

		public static T Instance {
			get {
				if(instance == null){
					instance = new T();
				}
				return instance;
			}
		}

		public void Init(){
			Initialized = true;
		}
	}
}

namespace MIVEFEN.Rater.Test02
{
	public class Rater : MIVEFEN.Rater.Standard.StandardRaterBase<Rater>
	{
		public static void TryShowing(int value){
			Instance.TryShowingCalls++;
		}
	}
}
