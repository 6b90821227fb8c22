/*
 * Saves and loads a single object of type T as a BinaryFormatter file in the directory PathManager
 * gives for "Objects". The file is named after T's full type name, or after a name the caller
 * gives, plus ".obj". Every call takes a lock and creates the directory if it is absent. Loading a
 * file that does not exist returns a new T.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using FACore.Util;

namespace MIDEVO.Framework.FA.Core.E90FA
{


	public class BinarySerializer<T> where T : new()
	{
		private static string pathName = PathManager.GetDirectory("Objects");
		/// <summary>
		/// Static fields of a generic class exist once per closed type, so this lock only orders
		/// calls for the same T; BinarySerializer&lt;A&gt; and BinarySerializer&lt;B&gt; can run at
		/// the same time.
		/// </summary>
		private static object thisLock = new object();
		public static void ToStream(T stuff)
		{
			lock (thisLock)
			{
				if (!Directory.Exists(pathName))
				{
					Directory.CreateDirectory(pathName);
				}
				// For T = MyApp.Config the file is <Objects dir>\MyApp.Config.obj, so every call
				// with the same T reads or writes that one file.
				string s = typeof(T).FullName;

				IFormatter f = new BinaryFormatter();
				// FileMode.Create replaces any earlier file of the same name.
				Stream st = new FileStream(pathName + "\\" + s + ".obj", FileMode.Create);
				try
				{
					using (st)
					{
						f.Serialize(st, stuff);
						st.Close();
					}

				}
				catch (SerializationException e)
				{
					// Both handlers only write the message to the console and rethrow, so the
					// caller still gets the exception.
					System.Console.WriteLine(e.Message);
					throw;
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine(e.Message);
					throw;
				}
			}
		}

		public static void ToStream(T stuff, string fileName)
		{
			lock (thisLock)
			{
				if (!Directory.Exists(pathName))
				{
					Directory.CreateDirectory(pathName);
				}

				IFormatter f = new BinaryFormatter();
				// fileName is given without a directory or extension, so "run1" becomes <Objects
				// dir>\run1.obj.
				Stream st = new FileStream(pathName + "\\" + fileName + ".obj", FileMode.Create);
				try
				{
					using (st)
					{
						f.Serialize(st, stuff);
						st.Close();
					}

				}
				catch (SerializationException e)
				{
					System.Console.WriteLine(e.Message);
					throw;
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine(e.Message);
					throw;
				}
			}
		}

		public static T FromStream()
		{
			lock (thisLock)
			{
				if (!Directory.Exists(pathName))
				{
					Directory.CreateDirectory(pathName);
				}
				T obj = default(T); ;
				string s = typeof(T).FullName;
				string fileName = pathName + "\\" + s + ".obj";
				// A missing file yields a newly constructed T, which is why T must have a
				// parameterless constructor.
				if (!File.Exists(fileName))
				{
					return new T();
				}

				IFormatter ft = new BinaryFormatter();
				Stream st = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				try
				{
					using (st)
					{
						obj = (T)ft.Deserialize(st);
						st.Close();
					}

				}
				catch (SerializationException e)
				{
					// A SerializationException is written to the console and swallowed, so the
					// method returns default(T) (null for a class) instead of new T(); other
					// exceptions propagate.
					System.Console.WriteLine(e.Message);
				}
				return obj;
			}
		}

		public static T FromStream(string fileName)
		{
			lock (thisLock)
			{
				if (!Directory.Exists(pathName))
				{
					Directory.CreateDirectory(pathName);
				}
				T obj = default(T);

				string ft = pathName + "\\" + fileName + ".obj";
				if (!File.Exists(ft))
				{
					return new T();
				}

				IFormatter f = new BinaryFormatter();
				Stream st = new FileStream(ft, FileMode.Open, FileAccess.Read);
				try
				{
					using (st)
					{
						obj = (T)f.Deserialize(st);
						st.Close();
					}

				}
				catch (SerializationException e)
				{
					System.Console.WriteLine(e.Message);
				}
				return obj;
			}
		}
	}
}
