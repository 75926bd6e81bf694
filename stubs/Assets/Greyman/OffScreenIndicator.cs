// Replacement of the third-party off-screen indicator asset, written from its caller (TerroristAI):
// it keeps the targets that have an indicator; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Greyman
{
	public class OffScreenIndicator : MonoBehaviour
	{
		public List<Transform> targets = new List<Transform>();

		public void AddIndicator(Transform target, int indicatorID)
		{
			targets.Add(target);
		}

		public void RemoveIndicator(Transform target)
		{
			targets.Remove(target);
		}
	}
}
