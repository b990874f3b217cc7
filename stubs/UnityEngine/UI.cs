// Stand-in for the Unity engine's UI: Image with its CanvasRenderer, Text, ScrollRect.
namespace UnityEngine {
	public class CanvasRenderer {
		private float alpha = 1;

		public void SetAlpha (float alpha) {
			this.alpha = alpha;
		}

		public float GetAlpha () {
			return alpha;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = new Color (1, 1, 1, 1);

		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer ();

		/// <summary>
		/// The fade is not drawn, so the alpha is set at once.
		/// </summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) {
			canvasRenderer.SetAlpha (alpha);
		}
	}

	public class Text : Behaviour {
		public string text;
	}

	public class ScrollRect : Behaviour {
		public Vector2 velocity;
	}
}
