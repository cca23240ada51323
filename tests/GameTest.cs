using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AC;
using Ralvanor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the engine as the example sets it up, with the game's state as a new run has it
/// and the save files in a folder of its own.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Example.SetUp();
		foreach (Type type in typeof(Notes).Assembly.GetTypes().Where(t => t.Namespace == "Ralvanor"))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
			{
				field.SetValue(null, null);
			}
		}
		Variables.Notes = Variables.Todo = Variables.Done = Variables.Memos = null;
		Variables.LVarToActivate.Clear();
		Variables.setMapHotspots(null);
		Variables.clearDisabledHotspots();
		Variables.setMapAvailable(true);
		Variables.setCursor(true);
		Variables.setCursorPoint(false);
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	}

	protected static void Load(int buildIndex)
	{
		SceneManager.LoadScene(buildIndex);
		Host.Step();
	}

	/// <summary>
	/// A scene of the test's objects, with the scene start script added last, as a scene file wakes it.
	/// </summary>
	protected static OnStartScene LoadScene(string sceneName, Action build)
	{
		OnStartScene start = null;
		Host.RegisterScene(9, sceneName, () =>
		{
			build();
			start = new GameObject("OnStartScene").AddComponent<OnStartScene>();
		});
		Load(9);
		return start;
	}

	protected static void Until(float time, float deltaTime = 0.0625f)
	{
		while (Time.time < time)
		{
			Host.Step(deltaTime);
		}
	}

	/// <summary>
	/// A serialized field, as the scene file sets it.
	/// </summary>
	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	protected static GameObject Sprite(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>();
		go.transform.SetParent(parent?.transform);
		return go;
	}

	protected static Hotspot Spot(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		return go.AddComponent<Hotspot>();
	}

	protected static bool Shown(string name) => GameObject.Find(name).GetComponent<Renderer>().enabled;

	protected static Menu Menu(string title) => PlayerMenus.GetMenuWithName(title);

	protected static GVar Global(int id) => GlobalVariables.GetAllVars().First(v => v.id == id);

	protected static T Element<T>(string menu, string title) where T : MenuElement, new()
	{
		T element = ScriptableObject.CreateInstance<T>();
		element.title = title;
		Menu(menu).elements.Add(element);
		return element;
	}
}
