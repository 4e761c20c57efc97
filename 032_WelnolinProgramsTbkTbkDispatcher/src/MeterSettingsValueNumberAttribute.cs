/*
 * Tags a property with a number string, stored unchanged by the constructor and still settable
 * afterwards.
 */
using System;

namespace Welnolin.Programs.Tbk.TbkDispatcher.Entities {
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class MeterSettingsValueNumberAttribute : Attribute {
    public string Number { get; set; }

    public MeterSettingsValueNumberAttribute(string number) {
      this.Number = number;
    }
  }
}
