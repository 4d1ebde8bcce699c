// Stand-in for the Spine runtime (spine-csharp): a skeleton whose slots are made on first lookup and remembered by name.
using System.Collections.Generic;

namespace Spine {
	public class Skeleton {
		private Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

		public Slot FindSlot (string slotName) {
			Slot slot;
			if (!slots.TryGetValue(slotName, out slot)) {
				slot = new Slot();
				slots.Add(slotName, slot);
			}
			return slot;
		}
	}
}
