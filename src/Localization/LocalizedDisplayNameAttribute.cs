/*
 * Attribute that carries a localization key given to its constructor.
 */
using System;

namespace QuateRel.Localization {
  public class LocalizedDisplayNameAttribute : Attribute {
    public LocalizedDisplayNameAttribute(string key) {
      Key = key;
    }

    public string Key { get; }
  }
}
