using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Zalveria.Math.Single.Units;

namespace Zalveria.Math.Single
{
    /// <summary>
    /// The component's name, editor state, reference list and its settings in streams and template
    /// files. SaveToStream writes an int32 byte count and then UTF-8 text: the class name on the first
    /// line, then one "Name=Value" line (value escaped as in a URI) for every browsable, writable
    /// property of a primitive, enum or string type that is stored (see Stored), and of the content
    /// parts (see SaveToStream). LoadFromStream sets the properties it knows back.
    /// </summary>
    public partial class TMtxComponent
    {
        private string FName = "";
        private TReferenceList FReference;

        /// <summary>The component's name: the designer's name when it is sited.</summary>
        [Browsable(false)]
        public string Name
        {
            get { return Site != null ? Site.Name : FName; }
            set { FName = value; }
        }

        /// <summary>While set, assignments of connected components are not stored (set around template loads).</summary>
        [Browsable(false)]
        public bool BlockAssign { get; set; }

        /// <summary>Set while an editor form of the component is open.</summary>
        [Browsable(false)]
        public bool EditorActive { get; set; }

        /// <summary>The components that refer to this one.</summary>
        [Browsable(false)]
        public TReferenceList Reference
        {
            get { return FReference ?? (FReference = new TReferenceList(this)); }
        }

        /// <summary>Called when a component this one refers to is removed.</summary>
        public virtual void ReferenceRemoved(object Sender) { }

        /// <summary>Releases the component (Dispose).</summary>
        public void Free()
        {
            Dispose();
        }

        private static bool Streamed(PropertyDescriptor p)
        {
            Type t = p.PropertyType;
            return p.IsBrowsable && !p.IsReadOnly && p.SerializationVisibility != DesignerSerializationVisibility.Hidden
                && (t.IsPrimitive || t.IsEnum || t == typeof(string));
        }

        /// <summary>Number of classes from System.Object down to T.</summary>
        private static int Depth(Type T)
        {
            int d = 0;
            for (; T != null; T = T.BaseType) d++;
            return d;
        }

        /// <summary>False when the component declares stored_Name() and it returns false (the property is not stored).</summary>
        private static bool Stored(object Obj, PropertyDescriptor p)
        {
            MethodInfo m = Obj.GetType().GetMethod("stored_" + p.Name, Type.EmptyTypes);
            return m == null || m.ReturnType != typeof(bool) || (bool)m.Invoke(Obj, null);
        }

        /// <summary>
        /// A browsable property whose content is serialized (DesignerSerializationVisibility.Content)
        /// and whose object streams itself (SaveToStream/LoadFromStream of a Stream), such as the
        /// template lists of the signal components.
        /// </summary>
        private static MethodInfo ContentStream(PropertyDescriptor p, string Name)
        {
            return p.IsBrowsable && p.SerializationVisibility == DesignerSerializationVisibility.Content
                ? p.PropertyType.GetMethod(Name, new[] { typeof(Stream) }) : null;
        }

        /// <summary>
        /// Another browsable content part, one that does not stream itself and is not a component of
        /// its own (e.g. an analyzer's peak, report or averaging settings): its settings are written
        /// under "Part.", as a part of the component.
        /// </summary>
        private static bool ContentPart(PropertyDescriptor p)
        {
            return p.IsBrowsable && p.SerializationVisibility == DesignerSerializationVisibility.Content
                && ContentStream(p, "SaveToStream") == null && !typeof(IComponent).IsAssignableFrom(p.PropertyType);
        }

        private static void WriteSettings(StringBuilder sb, object Obj, string Prefix, int Level)
        {
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(Obj).Cast<PropertyDescriptor>().OrderBy(p => Depth(p.ComponentType)))
                if (Streamed(p) && Stored(Obj, p))
                    sb.Append(Prefix).Append(p.Name).Append('=').Append(Uri.EscapeDataString(p.Converter.ConvertToInvariantString(p.GetValue(Obj)) ?? "")).Append('\n');
                else if (ContentStream(p, "SaveToStream") != null && ContentStream(p, "LoadFromStream") != null && p.GetValue(Obj) != null)
                    using (MemoryStream m = new MemoryStream())
                    {
                        ContentStream(p, "SaveToStream").Invoke(p.GetValue(Obj), new object[] { m });
                        sb.Append(Prefix).Append(p.Name).Append('=').Append(Uri.EscapeDataString(Convert.ToBase64String(m.ToArray()))).Append('\n');
                    }
                else if (ContentPart(p) && Level < 4 && p.GetValue(Obj) != null)
                    WriteSettings(sb, p.GetValue(Obj), Prefix + p.Name + ".", Level + 1);
        }

        /// <summary>
        /// Writes the settings (see the class summary), those of the ancestor classes first as Delphi
        /// streams them, so a property loads after those its setter reads (TSignalRead's overlap
        /// after the Length of TSignal); a streamed content object is written as its bytes in base 64,
        /// the settings of another content part under "Part.".
        /// </summary>
        public virtual void SaveToStream(Stream Stream)
        {
            StringBuilder sb = new StringBuilder(GetType().Name).Append('\n');
            WriteSettings(sb, this, "", 0);
            byte[] b = Encoding.UTF8.GetBytes(sb.ToString());
            Stream.Write(BitConverter.GetBytes(b.Length), 0, 4);
            Stream.Write(b, 0, b.Length);
        }

        /// <summary>Reads settings written by SaveToStream of the same class.</summary>
        public virtual void LoadFromStream(Stream Stream)
        {
            byte[] n = new byte[4];
            if (Stream.Read(n, 0, 4) != 4) Math387.ERaise("LoadFromStream: no settings in the stream");
            int len = BitConverter.ToInt32(n, 0);
            byte[] b = new byte[System.Math.Max(len, 0)];
            if (len < 0 || Stream.Read(b, 0, len) != len) Math387.ERaise("LoadFromStream: the settings are cut short");
            string[] lines = Encoding.UTF8.GetString(b).Split('\n');
            if (lines[0] != GetType().Name) Math387.ERaise("Data format type missmatch: " + lines[0] + " <> " + GetType().Name);
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            for (int i = 1; i < lines.Length; i++)
            {
                int k = lines[i].IndexOf('=');
                if (k < 0) continue;
                string[] path = lines[i].Substring(0, k).Split('.');
                object target = this;
                PropertyDescriptor p = props[path[0]];
                for (int j = 1; j < path.Length && p != null; j++)
                {
                    target = ContentPart(p) ? p.GetValue(target) : null;
                    p = target != null ? TypeDescriptor.GetProperties(target)[path[j]] : null;
                }
                if (p != null && Streamed(p)) p.SetValue(target, p.Converter.ConvertFromInvariantString(Uri.UnescapeDataString(lines[i].Substring(k + 1))));
                else if (p != null && ContentStream(p, "LoadFromStream") != null && p.GetValue(target) != null)
                    using (MemoryStream m = new MemoryStream(Convert.FromBase64String(Uri.UnescapeDataString(lines[i].Substring(k + 1)))))
                        ContentStream(p, "LoadFromStream").Invoke(p.GetValue(target), new object[] { m });
            }
        }

        /// <summary>Saves the settings to a template (.cfg) file.</summary>
        public void SaveTemplateToFile(string FileName)
        {
            using (FileStream f = new FileStream(FileName, FileMode.Create, FileAccess.Write)) SaveToStream(f);
        }

        /// <summary>Loads the settings from a template (.cfg) file.</summary>
        public void LoadTemplateFromFile(string FileName)
        {
            using (FileStream f = File.OpenRead(FileName)) LoadFromStream(f);
        }
    }

    /// <summary>
    /// The objects (components, connector items, chart series) that refer to a component, its
    /// owner. When the owner is freed, each entry's OnRemoved gets the owner (for a component
    /// added by Add(x) that is its ReferenceRemoved).
    /// </summary>
    public partial class TReferenceList
    {
        private readonly object owner;
        private readonly List<TReferenceItem> items = new List<TReferenceItem>();

        public TReferenceList(object Owner)
        {
            owner = Owner;
        }

        /// <summary>Adds Item (notified through ReferenceRemoved when it is a component) unless it is already in the list.</summary>
        public void Add(object Item)
        {
            TMtxComponent c = Item as TMtxComponent;
            Add(Item, c != null ? new TNotifyEvent(c.ReferenceRemoved) : null, Item);
        }

        /// <summary>Adds Item with the handler called when the owner goes and the component it stands for.</summary>
        public void Add(object Item, TNotifyEvent OnRemoved, object Component)
        {
            if (IndexOf(Item) < 0) items.Add(new TReferenceItem(Item, OnRemoved, Component));
        }

        /// <summary>Removes Item without calling its handler.</summary>
        public void RemoveWithoutNotify(object Item)
        {
            int i = IndexOf(Item);
            if (i >= 0) items.RemoveAt(i);
        }

        public int Count() { return items.Count; }

        public TReferenceItem get_Items(int Index) { return items[Index]; }

        private int IndexOf(object Item)
        {
            return items.FindIndex(r => ReferenceEquals(r.Item, Item));
        }

        /// <summary>
        /// For an owner that is a component list: registers every entry of the list's references
        /// with each of its items too, so that the referring objects also hear when an item goes.
        /// </summary>
        public void UpdateListReferences()
        {
            TMtxComponentList list = owner as TMtxComponentList;
            if (list == null) return;
            for (int i = 0; i < list.Count; i++)
                foreach (TReferenceItem r in items) list.Alist[i].Reference.Add(r.Item, r.OnRemoved, r.Component);
        }

        /// <summary>Empties the list and calls each entry's OnRemoved with the owner.</summary>
        internal void NotifyRemoved()
        {
            TReferenceItem[] a = items.ToArray();
            items.Clear();
            foreach (TReferenceItem r in a) r.OnRemoved?.Invoke(owner);
        }
    }

    /// <summary>An entry of a TReferenceList.</summary>
    public class TReferenceItem
    {
        public TReferenceItem(object Item, TNotifyEvent OnRemoved, object Component)
        {
            this.Item = Item;
            this.OnRemoved = OnRemoved;
            this.Component = Component;
        }

        /// <summary>The registered object (the key of RemoveWithoutNotify).</summary>
        public object Item { get; }

        /// <summary>Called with the owner when the owner is freed.</summary>
        public TNotifyEvent OnRemoved { get; }

        /// <summary>The referring component or item.</summary>
        public object Component { get; }
    }
}
