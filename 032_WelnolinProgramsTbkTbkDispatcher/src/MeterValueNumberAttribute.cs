/*
 * Property-only sealed attribute holding one number string, passed to the constructor and exposed
 * through Number.
 */
using System;

namespace Welnolin.Programs.Tbk.TbkDispatcher.Entities {
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class MeterValueNumberAttribute : Attribute {
    public string Number { get; set; }

    public MeterValueNumberAttribute(string number) {
      this.Number = number;
    }
  }
}
