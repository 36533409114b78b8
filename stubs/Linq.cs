// Stand-in of the phone's local database (LINQ to SQL over SQL CE in isolated storage): it only maps
// the [Table]/[Column] model and hands tracking, identity, queries and the file to EF Core on SQLite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace System.Data.Linq
{
    public class DataContext : IDisposable
    {
        private readonly string path;
        private readonly DbContext db;

        /// <summary>
        /// "Data Source=isostore:/DB.sdf" names DB.sdf in the folder isostore beside the running
        /// program: the app's isolated storage, kept between runs.
        /// </summary>
        public DataContext(string connection)
        {
            string source = (string)new DbConnectionStringBuilder { ConnectionString = connection }["Data Source"];
            path = Path.Combine(AppContext.BaseDirectory, "isostore", source.Substring("isostore:/".Length));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // No pooling: a pooled connection keeps a removed file alive.
            string sqlite = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
            DbContextOptions options = new DbContextOptionsBuilder().UseSqlite(sqlite).Options;
            db = (DbContext)Activator.CreateInstance(typeof(Store<>).MakeGenericType(GetType()), options);
        }

        public bool DatabaseExists()
        {
            return File.Exists(path);
        }

        public void CreateDatabase()
        {
            db.Database.EnsureCreated();
        }

        public Table<T> GetTable<T>() where T : class
        {
            return new Table<T>(db.Set<T>());
        }

        /// <summary>
        /// Saves the inserts and the changes to rows that this context read; the ids that the
        /// database made are written back into their fields (AutoSync.OnInsert).
        /// </summary>
        public void SubmitChanges()
        {
            db.SaveChanges();
        }

        public void Dispose()
        {
            db.Dispose();
        }
    }

    /// <summary>
    /// The EF context behind a DataContext of type TOwner: an entity for each Table&lt;T&gt; property of
    /// TOwner, in a table named after the class, with a property for each [Column] field.
    /// </summary>
    internal class Store<TOwner> : DbContext
    {
        public Store(DbContextOptions options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            foreach (PropertyInfo table in typeof(TOwner).GetProperties())
            {
                if (!table.PropertyType.IsGenericType || table.PropertyType.GetGenericTypeDefinition() != typeof(Table<>))
                    continue;
                Type type = table.PropertyType.GetGenericArguments()[0];
                EntityTypeBuilder entity = modelBuilder.Entity(type);
                entity.ToTable(type.Name);
                // Members without [Column] (such as an association's set) stay out of the model.
                foreach (PropertyInfo other in type.GetProperties())
                    entity.Ignore(other.Name);
                foreach (FieldInfo field in type.GetFields())
                {
                    ColumnAttribute column = field.GetCustomAttribute<ColumnAttribute>();
                    if (column == null)
                        continue;
                    PropertyBuilder property = entity.Property(field.FieldType, field.Name);
                    if (column.IsPrimaryKey)
                        entity.HasKey(field.Name);
                    if (column.IsDbGenerated)
                        property.ValueGeneratedOnAdd();
                }
            }
        }
    }

    /// <summary>
    /// A table of the context, queryable as an EF query over its set.
    /// </summary>
    public class Table<T> : IQueryable<T> where T : class
    {
        private readonly DbSet<T> set;

        internal Table(DbSet<T> set)
        {
            this.set = set;
        }

        public void InsertOnSubmit(T entity)
        {
            set.Add(entity);
        }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public Expression Expression
        {
            get { return ((IQueryable)set).Expression; }
        }

        public IQueryProvider Provider
        {
            get { return ((IQueryable)set).Provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)set).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class EntitySet<T> : List<T>
    {
        /// <summary>
        /// Replaces the contents of this set with the given entities.
        /// </summary>
        public void Assign(IEnumerable<T> entities)
        {
            List<T> items = entities.ToList();
            Clear();
            AddRange(items);
        }
    }
}

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsDbGenerated { get; set; }
        // SQL CE's column type ("INT NOT NULL Identity"); SQLite is not given it.
        public string DbType { get; set; }
        public bool CanBeNull { get; set; }
        public AutoSync AutoSync { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class AssociationAttribute : Attribute
    {
        public string Storage { get; set; }
        public string OtherKey { get; set; }
    }

    public enum AutoSync
    {
        OnInsert
    }
}
