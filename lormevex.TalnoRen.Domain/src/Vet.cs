/*
 * Plain data holder for a vet record: identifier, name, two address lines, explanation text and
 * category, with no behaviour.
 */
using lormevex.TalnoRen.Domain.Resources;
using GalaSoft.MvvmLight;

namespace lormevex.TalnoRen.Domain
{
	public class Vet
	{

		public string VetinaryId { get; set; }

		public string Name { get; set; }

		public string Addr1 { get; set; }

		public string Addr2 { get; set; }

		public string ExplanationText { get; set; }

		public VetCategory Category { get; set; }

	}
}
