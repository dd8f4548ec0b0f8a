// Stand-in for the member of the Boo language runtime (Boo.Lang) that the converted scripts call:
// a Hash is a Hashtable.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}
