// Replacement for NGUI, the UI kit the screens are built with, which can't be had here: only the
// members the project calls. Widgets keep plain values; drawing them is the renderer's part.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UIGrid : MonoBehaviour
{
	/// <summary>Places the children on screen; there is no screen here.</summary>
	public void Reposition()
	{
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>A tap arrives as the OnClick message.</summary>
	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>Detaches at once, so the parent's childCount drops before the object is gone.</summary>
	public static void Destroy(GameObject go)
	{
		go.transform.parent = null;
		Object.Destroy(go);
	}
}

public static class Localization
{
	static Dictionary<string, string> values;

	/// <summary>The value of a "KEY,value" line of Localization.txt; an unknown key comes back as itself.</summary>
	public static string Get(string key)
	{
		values ??= File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Localization.txt"))
			.Select(line => line.Split(',', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);
		return values.TryGetValue(key, out string value) ? value : key;
	}
}
