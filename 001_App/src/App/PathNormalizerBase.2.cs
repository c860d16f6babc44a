using System.Collections.Generic;
using System.Linq;

namespace App
{
	internal abstract partial class PathNormalizerBase
	{
		/// <summary>
		/// Each of the characters that child item names may not contain, as its own string.
		/// </summary>
		protected static IEnumerable<string> ChildItemNamesContainingCharacters(string characters)
		{
			return characters.Select(character => character.ToString());
		}
	}
}
