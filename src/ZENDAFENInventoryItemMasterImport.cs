/*
 * Holds one inventory item import row as public string fields with no logic; every field is null
 * until set.
 */
using System;

namespace ZENDAFEN
{
    public class ZENDAFENInventoryItemMasterImport
    {
        public string Name;
        public string Code;
        public string Country;
        public string Type;
        public string Category;
        public string Scope;
        public string Manufacturer;
        public string Model_Number;
        public string Part_Number;
        public string Applicability;
        /// <summary>
        /// The minimum stock level is text, so an empty or non-numeric value is not rejected by
        /// this class.
        /// </summary>
        public string Minimum_Stock_Level;
    
    };
}
