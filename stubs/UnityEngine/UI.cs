// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and
// the namespace UnityEngine.SocialPlatforms that a script imports.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Bare uGUI types keep only the fields scripts read; UnityEvent keeps listeners in a list that
	/// Copy rebuilds through Component.Copy with the map, and Invoke calls them in the order they
	/// were added.
	/// </summary>
	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEventBase {
		internal List<UnityAction> calls = new List<UnityAction>();

		internal UnityEventBase Copy(Dictionary<Object, Object> map) {
			var e = (UnityEventBase)MemberwiseClone();
			e.calls = new List<UnityAction>();
			foreach (var c in calls) e.calls.Add((UnityAction)Component.Copy(c, map));
			return e;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser { }
}

namespace UnityEngine.UI {
	public class Graphic : EventSystems.UIBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Selectable : EventSystems.UIBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Selectable {
		public string text = "";
	}

	// Its velocity (pixels a second) moves the content each frame until StopMovement;
	// scrollWidth is how far the content can move.
	public class ScrollRect : EventSystems.UIBehaviour {
		public float horizontalNormalizedPosition;
		public Vector2 velocity;
		public bool horizontal = true;
		public float scrollWidth = 2400;

		public void StopMovement() => velocity = Vector2.zero;

		void LateUpdate() {
			if (horizontal) horizontalNormalizedPosition -= velocity.x * Time.unscaledDeltaTime / scrollWidth;
		}
	}
}
