/*
 * Finds a node by predicate with First, which throws when no node matches; every node instance
 * must be a PotentialNode for the cast to succeed.
 */
using System.Linq;

public class PotentialScrollList : ScrollListBase<PotentialListData>
{
	public PotentialNode GetNode(System.Func<PotentialNode, bool> predicate)
	{
		var nodes = this.nodeInstances.Cast<PotentialNode>().ToList();

		return nodes.First(predicate);
	}
}
