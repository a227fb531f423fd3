// Stand-in for the Revit 2024 API (host program, not available here): the shared parameter file (Revit's own
// tab-separated format) and the document's parameter bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId dataType) { Name = name; Type = dataType; }
        public string Name { get; set; }
        public ForgeTypeId Type { get; set; }
        public Guid GUID { get; set; }
        public bool Visible { get; set; } = true;
        public bool UserModifiable { get; set; } = true;
        public string Description { get; set; } = string.Empty;
        public bool HideWhenNoValue { get; set; }
    }

    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ForgeTypeId spec, Guid guid, DefinitionGroup group, bool visible, string description, bool userModifiable)
            : base(name, spec)
        {
            GUID = guid; OwnerGroup = group; Visible = visible; Description = description; UserModifiable = userModifiable;
        }
        public Guid GUID { get; }
        public DefinitionGroup OwnerGroup { get; }
        public bool Visible { get; }
        public string Description { get; }
        public bool UserModifiable { get; }
    }

    /// <summary>An opened shared parameter file; creating groups and definitions rewrites the file.</summary>
    public class DefinitionFile
    {
        private static readonly Dictionary<string, string> Legacy = new Dictionary<string, string>
        {
            ["TEXT"] = "String.Text", ["MULTILINETEXT"] = "String.MultilineText", ["URL"] = "String.Url", ["INTEGER"] = "Int.Integer",
            ["YESNO"] = "Boolean.YesNo", ["NUMBER"] = "Number", ["LENGTH"] = "Length", ["AREA"] = "Area", ["VOLUME"] = "Volume",
            ["ANGLE"] = "Angle", ["MASS"] = "Mass", ["MATERIAL"] = "Reference.Material",
        };

        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
            var groups = new Dictionary<string, DefinitionGroup>();
            foreach (var f in File.ReadAllLines(filename, Encoding.UTF8).Select(x => x.Split('\t')))
            {
                if (f[0] == "GROUP") groups[f[1]] = Groups.Add(f[2]);
                else if (f[0] == "PARAM")
                    groups[f[5]].Definitions.Add(new ExternalDefinition(f[2], SpecOf(f[3]), Guid.Parse(f[1]), groups[f[5]],
                        f.ElementAtOrDefault(6) != "0", f.ElementAtOrDefault(7) ?? string.Empty, f.ElementAtOrDefault(8) != "0"));
            }
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        private static ForgeTypeId SpecOf(string token)
        {
            try { return FamilyDef.SpecOf(Legacy.TryGetValue(token, out var name) ? name : token); }
            catch (FormatException) { return new ForgeTypeId("autodesk.spec.aec:" + token); }
        }

        internal void Save()
        {
            var groups = Groups.Items.ToList();
            var lines = new List<string>
            {
                "# This is a Revit shared parameter file.", "# Do not edit manually.", "*META\tVERSION\tMINVERSION", "META\t2\t1",
                "*GROUP\tID\tNAME",
            };
            lines.AddRange(groups.Select((g, i) => $"GROUP\t{i + 1}\t{g.Name}"));
            lines.Add("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOSPEC");
            lines.AddRange(groups.SelectMany((g, i) => g.Definitions.Items.Select(d =>
            {
                var token = FamilyDef.SpecToken(d.GetDataType());
                var legacy = Legacy.FirstOrDefault(x => x.Value == token).Key ?? token;
                return string.Join("\t", "PARAM", d.GUID.ToString("D"), d.Name, legacy, "", (i + 1).ToString(),
                    d.Visible ? "1" : "0", d.Description, d.UserModifiable ? "1" : "0", "0");
            })));
            File.WriteAllLines(Filename, lines, new UTF8Encoding(false));
        }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly DefinitionFile _file;
        internal readonly List<DefinitionGroup> Items = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile file) => _file = file;
        public int Size => Items.Count;
        public bool IsEmpty => Items.Count == 0;
        public DefinitionGroup get_Item(string name) => Items.FirstOrDefault(x => x.Name == name);
        internal DefinitionGroup Add(string name)
        {
            var group = new DefinitionGroup(_file, name);
            Items.Add(group);
            return group;
        }
        public DefinitionGroup Create(string name)
        {
            if (get_Item(name) != null) throw new ArgumentException($"The group '{name}' already exists.");
            var group = Add(name);
            _file.Save();
            return group;
        }
        public IEnumerator<DefinitionGroup> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name) { Name = name; Definitions = new Definitions(file, this); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class Definitions : IEnumerable<Definition>
    {
        private readonly DefinitionFile _file;
        private readonly DefinitionGroup _group;
        internal readonly List<ExternalDefinition> Items = new List<ExternalDefinition>();
        internal Definitions(DefinitionFile file, DefinitionGroup group) { _file = file; _group = group; }
        public int Size => Items.Count;
        public bool IsEmpty => Items.Count == 0;
        public Definition get_Item(string name) => Items.FirstOrDefault(x => x.Name == name);
        public bool Contains(Definition definition) => Items.Contains(definition);
        internal void Add(ExternalDefinition definition) => Items.Add(definition);
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (get_Item(options.Name) != null) throw new ArgumentException($"The parameter '{options.Name}' already exists in the group.");
            var definition = new ExternalDefinition(options.Name, options.Type, options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID,
                _group, options.Visible, options.Description, options.UserModifiable);
            Items.Add(definition);
            _file.Save();
            return definition;
        }
        public IEnumerator<Definition> GetEnumerator() => Items.Cast<Definition>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class Binding
    {
        internal Binding() { }
    }

    public abstract class ElementBinding : Binding
    {
        internal ElementBinding(CategorySet categories) => Categories = categories ?? new CategorySet();
        public CategorySet Categories { get; set; }
    }

    public class InstanceBinding : ElementBinding
    {
        public InstanceBinding() : base(null) { }
        public InstanceBinding(CategorySet categorySet) : base(categorySet) { }
    }

    public class TypeBinding : ElementBinding
    {
        public TypeBinding() : base(null) { }
        public TypeBinding(CategorySet categorySet) : base(categorySet) { }
    }

    /// <summary>The document's parameter bindings (state key "bindings"); binding a shared parameter adds its
    /// SharedParameterElement and gives elements of the bound categories (instances or types) the parameter.</summary>
    public class BindingMap : IEnumerable
    {
        internal sealed record Entry(string Name, Guid? Guid, ForgeTypeId Spec, bool IsInstance, BuiltInCategory[] Categories);

        private readonly Document _document;
        internal BindingMap(Document document) => _document = document;
        private Entry[] Entries => _document.Get<Entry[]>("bindings") ?? Array.Empty<Entry>();
        private static Guid? GuidOf(Definition d) => d switch
        {
            ExternalDefinition e => e.GUID,
            InternalDefinition i => i.SharedGuid,
            _ => null,
        };
        private Entry Find(Definition key) => Entries.FirstOrDefault(x => GuidOf(key) is { } g ? x.Guid == g : x.Name == key.Name);

        public int Size => Entries.Length;
        public bool IsEmpty => Entries.Length == 0;
        public bool Contains(Definition key) => Find(key) != null;
        public Binding get_Item(Definition key) => Find(key) is { } e ? ToBinding(e) : null;
        public bool Insert(Definition key, Binding item) => Insert(key, item, new ForgeTypeId());
        public bool Insert(Definition key, Binding item, ForgeTypeId parameterGroup) => !Contains(key) && ReInsert(key, item, parameterGroup);
        public bool ReInsert(Definition key, Binding item) => ReInsert(key, item, new ForgeTypeId());
        public bool ReInsert(Definition key, Binding item, ForgeTypeId parameterGroup)
        {
            var binding = (ElementBinding)item;
            var entry = new Entry(key.Name, GuidOf(key), key.GetDataType(), item is InstanceBinding,
                binding.Categories.Cast<Category>().Select(x => x.BuiltInCategory).ToArray());
            _document.Set("bindings", Entries.Where(x => x != Find(key)).Append(entry).ToArray());
            if (entry.Guid is { } guid) SharedParameterElement.Ensure(_document, guid, key.Name, key.GetDataType());
            return true;
        }
        public bool Remove(Definition key)
        {
            var entry = Find(key);
            if (entry != null) _document.Set("bindings", Entries.Where(x => x != entry).ToArray());
            return entry != null;
        }
        public DefinitionBindingMapIterator ForwardIterator() =>
            new DefinitionBindingMapIterator(Entries.Select(x => (Definition)new InternalDefinition(x.Name, x.Spec, BuiltInParameter.INVALID) { SharedGuid = x.Guid }).ToList(),
                Entries.Select(ToBinding).ToList());
        public IEnumerator GetEnumerator() => Entries.Select(ToBinding).GetEnumerator();

        private Binding ToBinding(Entry entry)
        {
            var categories = new CategorySet();
            foreach (var bic in entry.Categories) categories.Insert(Category.GetCategory(_document, bic));
            return entry.IsInstance ? new InstanceBinding(categories) : new TypeBinding(categories);
        }

        internal IEnumerable<ParamDef> DefsFor(Element element) => Entries
            .Where(x => element.Category != null && x.Categories.Contains(element.Category.BuiltInCategory) && x.IsInstance != element is ElementType)
            .Select(x => new ParamDef(x.Name, x.Spec, ParamDef.StorageOf(x.Spec), x.Guid is { } g ? "g:" + g : "n:" + x.Name) { Guid = x.Guid });
    }

    public class DefinitionBindingMapIterator : IEnumerator
    {
        private readonly IList<Definition> _keys;
        private readonly IList<Binding> _bindings;
        private int _index = -1;
        internal DefinitionBindingMapIterator(IList<Definition> keys, IList<Binding> bindings) { _keys = keys; _bindings = bindings; }
        public Definition Key => _keys[_index];
        public object Current => _bindings[_index];
        public bool MoveNext() => ++_index < _keys.Count;
        public void Reset() => _index = -1;
    }
}
