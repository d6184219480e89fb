/*
 * Master rows of Label and Digit, looked up by Type.
 */
using System.Linq;

/// <summary>
/// acb側の名称
/// </summary>
public class AcbNameMaster : MasterBase<AcbNameMaster> {
	public int Type { get; private set; }
	public string Label { get; private set; }
	public int Digit { get; private set; }

	public new static AcbNameMaster GetByPK(params long[] values) {
		// Compares only values[0]; null when no row matches.
		return Load().FirstOrDefault(d => d.Type == values[0]);
	}
}
