// Stand-in for db4o (namespace Db4objects.Db4o), the object database, which can't be had here.
// Only what src/ZALVOTRA/StoreData.cs calls: Db4oFactory.OpenFile, IObjectContainer.Store/Delete/
// Commit/Close/QueryByExample, IObjectSet.Count/Next/foreach. A small working store: the objects
// live in the one file named, written by the framework's BinaryFormatter; classes not marked
// [Serializable] (Report, Identity) are written field by field. A query hands out the stored objects
// themselves, so Delete finds one by identity. Close commits, as db4o's does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Db4objects.Db4o
{
    public interface IObjectSet : IEnumerable
    {
        int Count { get; }
        object Next();
    }

    public interface IObjectContainer
    {
        void Store(object obj);
        void Delete(object obj);
        void Commit();
        void Close();
        IObjectSet QueryByExample(object template);
    }

    public static class Db4oFactory
    {
        public static IObjectContainer OpenFile(string databaseFileName)
        {
            return new FileContainer(databaseFileName);
        }
    }

    class FileContainer : IObjectContainer
    {
        private readonly string path;
        private readonly List<object> objects = new List<object>();

        public FileContainer(string path)
        {
            this.path = path;
            if (File.Exists(path) && new FileInfo(path).Length > 0)
                using (FileStream s = File.OpenRead(path))
                    objects = (List<object>)Formatter().Deserialize(s);
        }

        public void Store(object obj)
        {
            if (!objects.Exists(o => ReferenceEquals(o, obj)))
                objects.Add(obj);
        }

        public void Delete(object obj)
        {
            objects.RemoveAll(o => ReferenceEquals(o, obj));
        }

        public void Commit()
        {
            using (FileStream s = File.Create(path))
                Formatter().Serialize(s, objects);
        }

        public void Close()
        {
            Commit();
        }

        // A Type gives every stored object of that class; a template object is matched by its class.
        public IObjectSet QueryByExample(object template)
        {
            Type type = template as Type ?? template.GetType();
            return new ObjectSet(objects.FindAll(o => type.IsInstanceOfType(o)));
        }

        private static BinaryFormatter Formatter()
        {
            return new BinaryFormatter { SurrogateSelector = new FieldSurrogate() };
        }
    }

    class ObjectSet : IObjectSet
    {
        private readonly List<object> found;
        private int next;

        public ObjectSet(List<object> found)
        {
            this.found = found;
        }

        public int Count { get { return found.Count; } }

        public object Next()
        {
            return found[next++];
        }

        public IEnumerator GetEnumerator()
        {
            return found.GetEnumerator();
        }
    }

    // Writes and reads the instance fields of a class that is not [Serializable].
    class FieldSurrogate : ISurrogateSelector, ISerializationSurrogate
    {
        public void ChainSelector(ISurrogateSelector selector) { }

        public ISurrogateSelector GetNextSelector() { return null; }

        public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            selector = type.IsSerializable ? null : this;
            return type.IsSerializable ? null : this;
        }

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
                info.AddValue(f.Name, f.GetValue(obj));
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            foreach (FieldInfo f in Fields(obj.GetType()))
                f.SetValue(obj, info.GetValue(f.Name, f.FieldType));
            return obj;
        }

        private static FieldInfo[] Fields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }
}
