using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welnolin.Base.Dispatcher.Entities.Base
{
	/// <summary>
	/// Общие поля сущностей
	/// </summary>
	[Serializable]
	public abstract class BaseEntity
	{
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public long Id { get; set; }

		public DateTime CreatedTimestamp { get; set; }
	}
}
