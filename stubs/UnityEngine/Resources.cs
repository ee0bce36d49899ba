// Stand-in for the Unity engine's Resources.Load, reading the project's Resources/ folder: a .txt file
// is a TextAsset; a .prefab file describes an object, one line a child:
//   <path>|<x y z>|<Component> <Component> ...     (path "." is the object itself)
//   link <path>|<Component>.<field>|<path>           (a Transform field pointing at a child)
// Lines starting with # are comments. A loaded prefab is kept, not in the scene until instantiated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static string Root
		{
			get
			{
				for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "Resources"))) return Path.Combine(dir.FullName, "Resources");
				return "Resources";
			}
		}

		internal static void Clear() => loaded.Clear();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (loaded.TryGetValue(path, out var found)) return systemTypeInstance.IsInstanceOfType(found) ? found : null;
			var file = Path.Combine(Root, path);
			Object asset = null;
			if (File.Exists(file + ".txt")) asset = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
			else if (File.Exists(file + ".prefab")) asset = ReadPrefab(Path.GetFileName(path), File.ReadAllLines(file + ".prefab"));
			if (asset == null) return null;
			loaded[path] = asset;
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static GameObject ReadPrefab(string name, string[] lines)
		{
			var root = new GameObject(name, false);
			foreach (var line in lines.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
			{
				var parts = line.Split('|');
				if (line.StartsWith("link "))
				{
					var holder = At(root, parts[0].Substring(5));
					var member = parts[1].Split('.');
					var component = holder.components.First(c => c.GetType().Name == member[0]);
					component.GetType().GetField(member[1]).SetValue(component, At(root, parts[2]).transform);
					continue;
				}
				var go = At(root, parts[0]);
				var xyz = parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				go.transform.localPos = new Vector3(xyz[0], xyz[1], xyz[2]);
				foreach (var typeName in parts[2].Split(' ', StringSplitOptions.RemoveEmptyEntries))
				{
					var type = ComponentType(typeName);
					if (go.GetComponent(type) == null) go.AddComponent(type);
				}
			}
			return root;
		}

		// The object at a path under the root, made (with its parents) when missing.
		static GameObject At(GameObject root, string path)
		{
			var t = root.transform;
			if (path == ".") return root;
			foreach (var part in path.Split('/'))
			{
				var next = t.Find(part);
				if (next == null)
				{
					next = new GameObject(part, false).transform;
					next.parentT = t;
					t.children.Add(next);
				}
				t = next;
			}
			return t.gameObject;
		}

		// Components are the engine's or the scripts' (the assemblies that reference the engine).
		static Type ComponentType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(Component).Assembly.GetName().Name))
				.SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
	}
}
