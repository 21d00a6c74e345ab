// Stand-in for the OmniVirt VR ad service: no ad network here.
// An ad is ready once loaded; Show prints a line that an ad ran, and it completes once it has played.
// Each change of status raises AdStatusChanged.
using System;
using UnityEngine;

namespace OmniVirt
{
	public class VRAd
	{
		bool loaded;
		bool completed;

		public event Action AdStatusChanged;

		public VRAd(int adSpaceId)
		{
		}

		public void LoadAd()
		{
			loaded = true;
			AdStatusChanged?.Invoke();
		}

		public bool IsReady() => loaded && !completed;
		public bool IsCompleted() => completed;
		public bool IsFailed() => false;

		public void Show(bool cardboardMode)
		{
			Console.WriteLine("[ad] a VR ad runs");
			Engine.after(Engine.adLength, () => {
				completed = true;
				AdStatusChanged?.Invoke();
			});
		}

		public void Unload()
		{
			loaded = false;
		}
	}
}
