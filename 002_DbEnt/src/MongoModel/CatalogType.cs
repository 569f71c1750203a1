/*
 * Marks a catalog entry as File (0, the default) or Folder (1).
 */
using system = System;
using collection = System.Collections;
using media = System.Runtime;
using compiler = System.Runtime.CompilerServices;

namespace DbEnt.MongoModel {
    public enum CatalogType {
        File = 0,
        Folder = 1,
    }
}
