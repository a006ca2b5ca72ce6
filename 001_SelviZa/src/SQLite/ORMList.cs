/*
 * Table creation options and results; AllImplicit is 0x3, ImplicitPK with ImplicitIndex.
 */
using SQLite;
using System;

namespace SQLite
{
    [Flags]
    public enum CreateFlags
    {
        None = 0x000,
        ImplicitPK = 0x001,
        ImplicitIndex = 0x002,
        AllImplicit = 0x003,
        AutoIncPK = 0x004,
        /// <summary>
        /// Full-text options sit at 0x100 and 0x200, clear of the low bits.
        /// </summary>
        FullTextSearch3 = 0x100,
        FullTextSearch4 = 0x200
    }

    public enum CreateTableResult
    {
        Created,
        Migrated,
    }
}
