// Stand-in for Unity's AndroidJavaClass: a Java class whose static members AndroidJavaObject answers.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
