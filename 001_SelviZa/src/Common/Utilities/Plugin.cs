/*
 * Loads classes from assembly files by path at run time and calls their public methods by name
 * through reflection. CreateInstance resolves the plugin's references from its own folder while
 * loading, and InvokePlugin, shared by the four Invoke overloads, either uses a supplied instance
 * or creates a fresh one from the file on each call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;

namespace SelviZa.Common.Utilities
{
	public static class Plugin
	{
		public static object CreateInstance(string pluginFilename, string fullClassName)
		{
			var assembly = Assembly.LoadFile(pluginFilename);

			var referenced = assembly.GetReferencedAssemblies();
			// The resolver is attached only while the references are loaded eagerly here, letting
			// it find them among the DLLs beside the plugin; assemblies requested later do not go
			// through it.
			ResolveEventHandler resolveHandler = (sender, args) =>
			{
				return AssemblyResolveEventHandler(sender, args, Path.GetDirectoryName(pluginFilename));
			};
			AppDomain.CurrentDomain.AssemblyResolve += resolveHandler;
			foreach (var assemblyName in referenced)
			{
				Assembly.Load(assemblyName);
			}
			AppDomain.CurrentDomain.AssemblyResolve -= resolveHandler;

			// Type lookup ignores case and returns null instead of throwing; Activator then needs
			// a public parameterless constructor.
			var targetType = assembly.GetType(fullClassName, false, true);
			if (targetType != null)
			{
				var instance = Activator.CreateInstance(targetType);
				return instance;
			}
			else
			{
				throw new Exception("Class not found:" + fullClassName);
			}
		}

		public static T Invoke<T>(string pluginFilename, string fullClassName, string methodName, object[] parameters = null)
		{
			return (T)InvokePlugin(null, pluginFilename, fullClassName, methodName, parameters);
		}

		public static void Invoke(string pluginFilename, string fullClassName, string methodName, object[] parameters = null)
		{
			InvokePlugin(null, pluginFilename, fullClassName, methodName, parameters);
		}

		public static T Invoke<T>(object instance, string methodName, object[] parameters = null)
		{
			return (T)InvokePlugin(instance, "", "", methodName, parameters);
		}

		public static void Invoke(object instance, string methodName, object[] parameters = null)
		{
			InvokePlugin(instance, "", "", methodName, parameters);
		}

		private static object InvokePlugin(object classInstance, string pluginFilename, string fullClassName, string methodName, object[] parameters = null)
		{
			Type targetType = null;
			// Without an instance the type is looked up in the file and, once the method is found,
			// a new object is created, so no object state carries over between file-based calls.
			if (classInstance == null)
			{
				var assembly = Assembly.LoadFile(pluginFilename);

				targetType = assembly.GetType(fullClassName, false, true);
			}

			if (classInstance != null || targetType != null)
			{
				var targetMethod = targetType != null ? targetType.GetMethod(methodName) : classInstance.GetType().GetMethod(methodName);
				if (targetMethod != null)
				{
					if (classInstance == null)
						classInstance = Plugin.CreateInstance(pluginFilename, fullClassName);
					var methodParameters = targetMethod.GetParameters();
					// Missing trailing arguments are filled with each parameter's default or
					// Type.Missing, so a method (int a, int b = 5) called with {1} receives {1,
					// 5}. An empty array is then passed as null, matching a parameterless method.
					if (methodParameters != null && parameters != null && parameters.Length < methodParameters.Length)
					{
						parameters = parameters.Concat(methodParameters.Skip(parameters.Length).Select(param => param.HasDefaultValue ? param.DefaultValue : Type.Missing)).ToArray();
					}
					return targetMethod.Invoke(classInstance, parameters == null || parameters.Length == 0 ? null : parameters);
				}
				else
				{
					throw new Exception("Method not found: " + methodName);
				}
			}
			else
			{
				throw new Exception("Class not found:" + fullClassName);
			}
		}

		private static Assembly AssemblyResolveEventHandler(object sender, ResolveEventArgs args, string path)
		{
			string[] dllFiles = Directory.GetFiles(path, "*.dll");
			foreach (var file in dllFiles)
			{
				AssemblyName fileAssemblyName;
				try { fileAssemblyName = AssemblyName.GetAssemblyName(file); }
				catch (BadImageFormatException) { continue; }
				// Full names must match exactly, including version and public key token; files
				// that are not .NET assemblies are skipped, and returning null lets resolution
				// fail.
				if (fileAssemblyName.FullName == args.Name)
				{
					return Assembly.LoadFrom(file);
				}
			}

			return null;
		}

		public static string GetTempFileNameFromFile(string fromFileName)
		{
			string tempPath = null;
            if (fromFileName != null)
            {
                int attempt = 0;
			    int second = DateHelper.CurrentTime.Second;
			    fromFileName = Path.GetFileName(fromFileName);
			    string tempFolder = Path.GetTempPath();
			    while (tempPath == null)
			    {
				    string candidatePath = Path.Combine(tempFolder, string.Format("{0}.{1}{2}.tmp", fromFileName, second, attempt++));
				    if (!global::System.IO.File.Exists(candidatePath))
				    {
					    tempPath = candidatePath;
				    }
			    }
            }
			return tempPath;
		}
	}
}
