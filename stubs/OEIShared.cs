// Stand-in for the toolset (the module editor that hosts the plug-in): the OEIShared part.
// It keeps resources as plain files in a folder or entries of a zip file, and reads 2DA tables
// from text files. No GFF, no rendering.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace OEIShared.Utils
{
    public class OEIResRef
    {
        public OEIResRef() { Value = ""; }
        public OEIResRef(string value) { Value = value ?? ""; }
        public string Value { get; set; }
        public override string ToString() { return Value; }
    }

    /// <summary>Maps file extensions to resource type numbers.</summary>
    public static class BWResourceTypes
    {
        /// <summary>
        /// Type numbers in this stub are positions in this list, so they differ from the game's own
        /// resource type numbers.
        /// </summary>
        private static readonly string[] Extensions = { "", "wav", "2da", "nss", "ncs", "uti", "utp", "utc", "utt", "utd", "utw", "are", "git", "ifo", "dlg", "jrl", "usc" };

        public static ushort GetResourceType(string extension)
        {
            int i = Array.IndexOf(Extensions, (extension ?? "").ToLowerInvariant());
            return (ushort)(i < 0 ? 0xFFFF : i);
        }

        public static string GetExtension(ushort type)
        {
            return type < Extensions.Length ? Extensions[type] : "";
        }
    }

    public class HakPak
    {
        public string FileName { get; set; }
    }

    /// <summary>A list that the toolset watches for changes; here a plain collection.</summary>
    public class OEIGenericCollectionWithEvents<T> : Collection<T>
    {
    }

    /// <summary>The three tint colours of a model.</summary>
    public class OEITintSet
    {
        public OEITintSet(System.Drawing.Color color1, System.Drawing.Color color2, System.Drawing.Color color3)
        {
            Colors = new[] { color1, color2, color3 };
        }

        public System.Drawing.Color[] Colors { get; private set; }
    }

    public static class BWLanguages
    {
        public enum Language { English }
        public enum Gender { Male, Female, Masculine = Male, Feminine = Female }
        public static Language CurrentLanguage { get { return Language.English; } }
    }

    /// <summary>A localized string; this stand-in keeps one text.</summary>
    public class OEIExoLocString
    {
        private string text = "";
        /// <summary>
        /// Language and gender are ignored here, so each call replaces the one text; the toolset's
        /// class keeps a separate string for each language and gender.
        /// </summary>
        public void SetString(string value, BWLanguages.Language language, BWLanguages.Gender gender) { text = value ?? ""; }
        public override string ToString() { return text; }
    }
}

namespace OEIShared.UI
{
    public enum OEIMessageBoxResult { None, OK, Cancel, Abort, Retry, Ignore, Yes, No }
}

namespace OEIShared.IO
{
    using OEIShared.Utils;

    public interface IResourceEntry
    {
        OEIResRef ResRef { get; }
        ushort ResourceType { get; }
        IResourceRepository Repository { get; }
        byte[] ReadAll();
    }

    public interface IResourceRepository
    {
        string Name { get; }
        IResourceEntry FindResource(OEIResRef resRef, ushort type);
        IEnumerable<IResourceEntry> FindResourcesByType(ushort type);
    }

    /// <summary>A resource named by resref and type inside a repository.</summary>
    public class ResourceEntry : IResourceEntry
    {
        public ResourceEntry(IResourceRepository repository, OEIResRef resRef, ushort type)
        {
            Repository = repository;
            ResRef = resRef;
            ResourceType = type;
        }

        public OEIResRef ResRef { get; private set; }
        public ushort ResourceType { get; private set; }
        public IResourceRepository Repository { get; private set; }
        public string FileName { get { return ResRef.Value + "." + BWResourceTypes.GetExtension(ResourceType); } }

        public byte[] ReadAll()
        {
            DirectoryResourceRepository folder = Repository as DirectoryResourceRepository;
            if (folder != null)
                return File.ReadAllBytes(Path.Combine(folder.DirectoryName, FileName));
            return ((ZIPResourceRepository)Repository).Read(FileName);
        }

        public override string ToString() { return ResRef.Value; }

        public override bool Equals(object obj)
        {
            ResourceEntry other = obj as ResourceEntry;
            return other != null && other.ResourceType == ResourceType &&
                string.Equals(other.ResRef.Value, ResRef.Value, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode() { return ResRef.Value.ToLowerInvariant().GetHashCode() ^ ResourceType; }
    }

    /// <summary>A resource given as a file name in a folder repository, as a blueprint's file.</summary>
    public class DirectoryResourceEntry : ResourceEntry
    {
        public DirectoryResourceEntry(string fileName, DirectoryResourceRepository repository)
            : base(repository, new OEIResRef(Path.GetFileNameWithoutExtension(fileName)), BWResourceTypes.GetResourceType(Path.GetExtension(fileName).TrimStart('.')))
        {
        }

        public new DirectoryResourceRepository Repository { get { return (DirectoryResourceRepository)base.Repository; } }
    }

    /// <summary>Resources as files in one folder, named resref.extension.</summary>
    public class DirectoryResourceRepository : IResourceRepository, IDisposable
    {
        public void Dispose() { }

        public DirectoryResourceRepository(string directory)
        {
            DirectoryName = directory;
            Directory.CreateDirectory(directory);
        }

        public string DirectoryName { get; private set; }
        public string Name { get { return DirectoryName; } }

        private string PathOf(OEIResRef resRef, ushort type)
        {
            return Path.Combine(DirectoryName, resRef.Value + "." + BWResourceTypes.GetExtension(type));
        }

        /// <summary>Makes the file if it is not there yet and gives its entry.</summary>
        public IResourceEntry CreateResource(OEIResRef resRef, ushort type)
        {
            IResourceEntry entry = FindResource(resRef, type);
            if (entry != null)
                return entry;
            File.WriteAllBytes(PathOf(resRef, type), new byte[0]);
            return new ResourceEntry(this, resRef, type);
        }

        public IResourceEntry FindResource(OEIResRef resRef, ushort type)
        {
            string file = PathOf(resRef, type);
            string found = Directory.GetFiles(DirectoryName).FirstOrDefault(f => string.Equals(Path.GetFileName(f), Path.GetFileName(file), StringComparison.OrdinalIgnoreCase));
            return found == null ? null : new ResourceEntry(this, new OEIResRef(Path.GetFileNameWithoutExtension(found)), type);
        }

        /// <summary>Writes the contents of source into the resource named target, of the source's type.</summary>
        public void CopyResource(IResourceEntry source, OEIResRef target)
        {
            File.WriteAllBytes(PathOf(target, source.ResourceType), source.ReadAll());
        }

        public IEnumerable<IResourceEntry> FindResourcesByType(ushort type)
        {
            string extension = "." + BWResourceTypes.GetExtension(type);
            return Directory.GetFiles(DirectoryName)
                .Where(f => string.Equals(Path.GetExtension(f), extension, StringComparison.OrdinalIgnoreCase))
                .Select(f => (IResourceEntry)new ResourceEntry(this, new OEIResRef(Path.GetFileNameWithoutExtension(f)), type))
                .ToList();
        }
    }

    /// <summary>Resources as entries of a zip file.</summary>
    public class ZIPResourceRepository : IResourceRepository
    {
        public ZIPResourceRepository(string zipFile) { Name = zipFile; }

        public string Name { get; private set; }

        private List<string> EntryNames()
        {
            using (ZipArchive zip = ZipFile.OpenRead(Name))
                return zip.Entries.Select(e => e.FullName).ToList();
        }

        public byte[] Read(string fileName)
        {
            using (ZipArchive zip = ZipFile.OpenRead(Name))
            using (MemoryStream copy = new MemoryStream())
            {
                ZipArchiveEntry entry = zip.Entries.First(e => string.Equals(e.FullName, fileName, StringComparison.OrdinalIgnoreCase));
                using (Stream s = entry.Open())
                    s.CopyTo(copy);
                return copy.ToArray();
            }
        }

        public IResourceEntry FindResource(OEIResRef resRef, ushort type)
        {
            string fileName = resRef.Value + "." + BWResourceTypes.GetExtension(type);
            string found = EntryNames().FirstOrDefault(n => string.Equals(n, fileName, StringComparison.OrdinalIgnoreCase));
            return found == null ? null : new ResourceEntry(this, new OEIResRef(Path.GetFileNameWithoutExtension(found)), type);
        }

        public IEnumerable<IResourceEntry> FindResourcesByType(ushort type)
        {
            string extension = "." + BWResourceTypes.GetExtension(type);
            return EntryNames()
                .Where(n => string.Equals(Path.GetExtension(n), extension, StringComparison.OrdinalIgnoreCase))
                .Select(n => (IResourceEntry)new ResourceEntry(this, new OEIResRef(Path.GetFileNameWithoutExtension(n)), type))
                .ToList();
        }
    }

    /// <summary>The toolset's resource system: its install folder and the archives in it.</summary>
    public class ResourceManager
    {
        private static readonly ResourceManager instance = new ResourceManager();
        public static ResourceManager Instance { get { return instance; } }

        /// <summary>The toolset's folder; set by the host, else the NWN2_TOOLSET_DIR variable or the current folder.</summary>
        public string BaseDirectory { get; set; } = Environment.GetEnvironmentVariable("NWN2_TOOLSET_DIR") ?? Directory.GetCurrentDirectory();

        /// <summary>Opens the zip file at the path (Windows separators allowed); null when there is none.</summary>
        public IResourceRepository GetRepositoryByName(string name)
        {
            string path = name.Replace('\\', Path.DirectorySeparatorChar);
            return File.Exists(path) ? new ZIPResourceRepository(path) : null;
        }
    }
}

namespace OEIShared.IO.TwoDA
{
    using OEIShared.IO;

    /// <summary>One column of a 2DA table; a cell is its text, "****" for none.</summary>
    public class TwoDAColumn
    {
        private readonly List<string> cells;
        public TwoDAColumn(List<string> cells) { this.cells = cells; }
        public string this[int row] { get { return cells[row]; } }
    }

    /// <summary>A "2DA V2.0" text table.</summary>
    public class TwoDAFile
    {
        private readonly Dictionary<string, TwoDAColumn> columns = new Dictionary<string, TwoDAColumn>(StringComparer.OrdinalIgnoreCase);

        public TwoDAFile(string path)
        {
            List<string[]> lines = File.ReadAllLines(path).Skip(1)
                .Where(l => l.Trim() != "" && !l.TrimStart().StartsWith("DEFAULT:"))
                .Select(Split).ToList();
            string[] header = lines[0];
            RowCount = lines.Count - 1;
            for (int c = 0; c < header.Length; c++)
            {
                // Each row starts with its number, so column c is the row's field c + 1.
                int field = c + 1;
                columns[header[c]] = new TwoDAColumn(lines.Skip(1).Select(r => field < r.Length ? r[field] : "****").ToList());
            }
        }

        public int RowCount { get; private set; }

        public TwoDAColumn this[string column] { get { return columns[column]; } }

        private static string[] Split(string line)
        {
            List<string> fields = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i])) { i++; continue; }
                if (line[i] == '"')
                {
                    int end = line.IndexOf('"', i + 1);
                    if (end < 0) end = line.Length;
                    fields.Add(line.Substring(i + 1, end - i - 1));
                    i = end + 1;
                }
                else
                {
                    int start = i;
                    while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
                    fields.Add(line.Substring(start, i - start));
                }
            }
            return fields.ToArray();
        }
    }

    /// <summary>Reads the tables from the Data/2DA folder under the toolset's folder.</summary>
    public class TwoDAManager
    {
        private static readonly TwoDAManager instance = new TwoDAManager();
        private readonly Dictionary<string, TwoDAFile> cache = new Dictionary<string, TwoDAFile>(StringComparer.OrdinalIgnoreCase);
        public static TwoDAManager Instance { get { return instance; } }

        public TwoDAFile Get(string name)
        {
            TwoDAFile table;
            if (!cache.TryGetValue(name, out table))
            {
                table = new TwoDAFile(Path.Combine(ResourceManager.Instance.BaseDirectory, "Data", "2DA", name + ".2da"));
                cache[name] = table;
            }
            return table;
        }
    }

    /// <summary>A row of a 2DA table, as a blueprint property stores it.</summary>
    public class TwoDAReference
    {
        public TwoDAReference(string twoDAName, string column, bool defaultToNone, int row)
        {
            TwoDAName = twoDAName;
            ColumnName = column;
            Row = row;
        }

        public string TwoDAName { get; private set; }
        public string ColumnName { get; private set; }
        public int Row { get; set; }

        /// <summary>The cell the reference points at.</summary>
        public override string ToString() { return TwoDAManager.Instance.Get(TwoDAName)[ColumnName][Row]; }
    }
}
