/*
 * Maps up to 512 numbered entries onto at most maxTextureSlots loaded texture slots. Entries
 * naming the same file, compared case-insensitively, share one slot whose reference count tracks
 * them. Slots whose count falls to zero go on a stack for reuse. The value maxTextureSlots in
 * nthToTexSlot marks an entry with no texture. Upload sends the entry-to-slot map and each slot's
 * repeat to the device context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

using MiviVan;

namespace Apex
{
	partial class TextureLookup
	{
		protected TextureLookupManager manager;
		protected int maxTextureSlots;
		protected List<TextureSlot> textureSlots;

		Stack<int> reusableTexSlots;

		protected DDC ddc;

		protected int[] nthToTexSlot;

		protected TextureType textureType;

		protected class TextureSlot
		{
			// Keeps track of how many instances are asking us to keep the
			// texture available.

			public int refCount;

			public string FileName { get; set; }

			public bool Loaded { get; set; }

			/// <summary>
			/// Repeat belongs to the slot, so every entry sharing a file shares its repeat.
			/// </summary>
			public Vector2 Repeat { get; set; }

			public TextureSlot()
			{
				Loaded = false;
			}
		}

		public string GetTextureFileName(int nth)
		{
			var slot = GetTextureSlot(nth);
			if (slot == null) return null;
			return slot.FileName;
		}

		public void SetTextureFileName(int nth, string fileName)
		{
			LinkTexture(nth, fileName, null, true);
		}

		public Vector2 GetTextureRepeat(int nth)
		{
			var slot = GetTextureSlot(nth);
			if (slot==null) return new Vector2(1, 1);
			return slot.Repeat;
		}

		public void SetTextureRepeat(int nth, in Vector2 repeat)
		{
			var slot = GetTextureSlot(nth);
			// An entry with no texture keeps no repeat of its own, so the call then only clears it
			// and uploads.
			string fileName = slot == null ? null : slot.FileName;
			LinkTexture(nth, fileName, repeat, true);
		}

		protected Vector2[] BuildRepeatEveryArrayForUpload()
		{
			Vector2[] repeatEvery = new Vector2[maxTextureSlots];
			int lim = textureSlots.Count;
			for (int idx = 0; idx < maxTextureSlots; idx++)
			{
				// Slots past the end of the list, and freed slots, are sent as (0,0).
				if (idx >= lim || textureSlots[idx] == null)
				{
					repeatEvery[idx] = new Vector2(0, 0);
				}
				else
				{
					repeatEvery[idx] = textureSlots[idx].Repeat;
				}
			}
			return repeatEvery;
		}
		public void Upload(IDC dc)
		{
			var repeatEvery = BuildRepeatEveryArrayForUpload();
			// This is always 512, the length of nthToTexSlot.
			int diag = nthToTexSlot.Count();
			// For texture Upload
			dc.UploadTextureSettings(nthToTexSlot.ToArray(), diag, repeatEvery, repeatEvery.Length, textureType);
		}

		/// <summary>
		/// Points entry nth at the texture in the file, loading it into a free slot the first time
		/// the file is named and freeing a slot that nothing points at any more; the repeat
		/// distance is kept when none is given. A null or empty file name clears the entry.
		/// </summary>
		public void LinkTexture(int nth, string fileName, Vector2? repeat, bool upload)
		{
			var old = GetTextureSlot(nth);
			// Releasing first means that relinking an entry to its own file, when nothing else
			// uses it, frees the slot and then reloads the file into it.
			if (old != null && --old.refCount <= 0)
			{
				textureSlots[nthToTexSlot[nth]] = null;
				reusableTexSlots.Push(nthToTexSlot[nth]);
			}
			ClearTex(nth);
			if (!string.IsNullOrEmpty(fileName))
			{
				// With entries 0 and 1 both on a.png, slot 0 has refCount 2; relinking entry 0 to
				// b.png drops it to 1 and puts b.png in slot 1.
				int idx = FindTexture(fileName);
				if (idx < 0)
				{
					// The most recently freed slot is reused, or else the list grows; past
					// maxTextureSlots the entry stays cleared.
					idx = reusableTexSlots.Count > 0 ? reusableTexSlots.Pop() : textureSlots.Count;
					if (idx < maxTextureSlots)
					{
						var slot = new TextureSlot { FileName = fileName, Repeat = repeat ?? old?.Repeat ?? new Vector2(1, 1) };
						if (idx == textureSlots.Count)
							textureSlots.Add(slot);
						else
							textureSlots[idx] = slot;
						var res = default(UInt16Pair);
						ddc.dc.FillTextureSlot(idx, fileName, textureType, ref res);
						slot.Loaded = true;
					}
				}
				if (idx < maxTextureSlots)
				{
					var slot = textureSlots[idx];
					slot.refCount++;
					// An existing shared slot keeps its repeat unless one is given.
					if (repeat.HasValue)
						slot.Repeat = repeat.Value;
					nthToTexSlot[nth] = idx;
				}
			}
			if (upload)
				Upload(ddc.dc);
		}

		public void ClearTex(int nth)
		{
			// Only the no-texture mark is set and no reference count is lowered, which is why
			// LinkTexture releases the old slot first.
			nthToTexSlot[nth] = maxTextureSlots;
		}

		private int FindTexture(string texFile)
		{
			int idx = 0;
			foreach (TextureSlot ts in textureSlots)
			{
				if (ts != null && ts.FileName != null && ts.FileName.Equals(texFile, StringComparison.CurrentCultureIgnoreCase))
				{
					return idx;
				}
				idx++;
			}
			return -1;
		}

		private TextureSlot GetTextureSlot(int nth)
		{
			int texIdx = nthToTexSlot[nth];
			if (texIdx >= maxTextureSlots)
			{
				return null;
			}
			return textureSlots[texIdx];
		}

		//----------------------------------------------------------------------------------------
		// Public Methods

		public TextureLookup(TextureLookupManager manager, DDC ddc, int maxTextureSlots, TextureType type)
		{
			this.manager = manager;
			this.ddc = ddc;
			this.maxTextureSlots = maxTextureSlots;
			textureType = type;

			nthToTexSlot = new int[512];

			for (int idx = 0; idx < 512; idx++)
			{
				nthToTexSlot[idx] = maxTextureSlots;
			}

			textureSlots = new List<TextureSlot>();

			reusableTexSlots = new Stack<int>();
		}
	}

}
