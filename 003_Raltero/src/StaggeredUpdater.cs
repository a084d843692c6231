using UnityEngine;
using System.Collections;

/// <summary>
/// Nodes form a circular doubly linked ring; mCurNode runs next and mNumNodes counts the ring.
/// </summary>
public class StaggeredUpdater : MonoBehaviour
{
	public string updaterName;
	public bool updateWhilePaused = true;
	/// <summary>
	/// C# has no octal literals, so this is 3.
	/// </summary>
	public int maxUpdatesPerFrame = 03;
	
	public static StaggeredUpdater Inst(string updaterName)
	{
		return UpdateMgr.Inst.GetStaggeredUpdater(updaterName);
	}	
	
	// Provides a consistent way for test scripts to create nodes
	public Node StartUpdating(IEnumerator function)
	{
		Node newNode = new Node { function = function };
		return StartUpdating(newNode);
	}
	
	// Stops updating all nodes that point to the given function
	public void StopUpdating(IEnumerator function)
	{
		Node start = mCurNode;
		while (mCurNode != null)
		{
			Node next = start.next;
			if (start.function == function)
				StopUpdating(start);
			start = next;
			if (start == mCurNode)
				break;
		}
	}

	public class Node
	{
		public IEnumerator function;
		public Node prev;
		public Node next;
	}

	// Start using a Node for function
	public Node StartUpdating(Node node)
	{
		// A non-null next means the node is already linked, so a second insert returns null.
		if (node == null || node.next != null || node.function == null)
			return null;

		// The first node links to itself so the general insert below works.
		if (mCurNode == null)
		{
			mCurNode = node;
			mCurNode.prev = node;
		}
		// Inserting before mCurNode puts the node last in the cycle: ring A,B at A plus C gives
		// A,B,C.
		node.next = mCurNode;
		node.prev = mCurNode.prev;
		mCurNode.prev.next = node;
		mCurNode.prev = node;
		mNumNodes++;

		return node;
	}

	// Stop using a node. Will stop that function from further updates.
	public void StopUpdating(Node node)
	{
		if (node != null && node.next != null)
		{
			if (node == mCurNode)
			{
				mCurNode = node.next;
				// Next equals the node itself only when it was the sole node, so the ring empties.
				if (node == mCurNode)
					mCurNode = null;
			}
			node.prev.next = node.next;
			node.next.prev = node.prev;
			// Cleared links let the node be reinserted by StartUpdating.
			node.prev = null;
			node.next = null;
			mNumNodes--;
		}
	}
	
	private void Start()
	{
		UpdateMgr.Inst.RegisterStaggeredUpdater(this);
	}

	public void PerformUpdates()
	{
		// At most min(limit, count) steps, so no node runs twice a frame: 5 nodes, limit 3 run
		// A,B,C then D,E,A. MoveNext's result is ignored; finished enumerators stay until stopped.
		for(int i = MathUtil.Min(maxUpdatesPerFrame, mNumNodes); i != 0; i--)
		{
			// Advance the iterator, move to beginning of list if end is reached
			mCurNode.function.MoveNext();
			mCurNode = mCurNode.next;
		}
	}
	
	private Node mCurNode;
	private int mNumNodes;
}
