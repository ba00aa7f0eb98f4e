// Plain stand-in for Unity's UI module (UnityEngine.UI): nothing is drawn or laid out; graphics keep the values the
// scripts set, Image answers the raycast filter, and Button holds its click event (Host.Click raises it).
using UnityEngine.Events;

namespace UnityEngine.UI {
	public abstract class Graphic : Behaviour {
		public Color color { get; set; } = Color.white;
		protected bool useLegacyMeshGeneration { get; set; }
		protected virtual void OnPopulateMesh(VertexHelper vh) { }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		float fill = 1f;

		public Sprite sprite { get; set; }

		// Kept within 0..1 like Unity's (NaN stays NaN).
		public float fillAmount { get => fill; set => fill = value < 0f ? 0f : value > 1f ? 1f : value; }

		public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
	}

	public class Text : MaskableGraphic {
		public string text { get; set; } = "";
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class VertexHelper {
		public void Clear() { }
	}
}
