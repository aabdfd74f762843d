using UnityEngine;

namespace DG.Tweening
{
	public static class DOTweenAnimationExtensions
	{
		// Is it the same (or subclass of) T ?
		public static bool IsSameOrSubclassOf<T>(this Component t)
		{
			return t is T;
		}
	}
}
