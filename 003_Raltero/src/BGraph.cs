/*
 * Stores a rooted graph of grid nodes keyed by integer id and searches it depth-first. Find marks
 * each visited id in the shared searchedNodes list, so a node reached by two paths is entered only
 * once. Find(int) and Print() clear that list first, so their walks must not overlap. Add either
 * makes the first node the root or merges the new node's children into the first node found with
 * the same id.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGraph {
	public BGraphNode root { get; set; }

    /// <summary>
    /// Ids visited in the current Find or Print walk. Both walks share this list, and only their
    /// public entry points reset it.
    /// </summary>
    private List<int> searchedNodes = new List<int>();
	public BGraph() {
	}

    private void FindAll(BGraphNode root, int id, ref List<BGraphNode> nodes) 
    {
        if (root == null) {
            return;
        }

        if (root.id == id) {
            nodes.Add(root);
        }

        foreach (BGraphNode node in root.childs) {
            FindAll(node, id, ref nodes);
        }
    }

    public List<BGraphNode> FindAll(int id) 
    {
        List<BGraphNode> nodes = new List<BGraphNode>();
        FindAll(root, id, ref nodes);
        return nodes;
    }

    public void Add(BGraphNode node) {

        if (root == null) {
            root = node;
            return;
        }

        // If no reachable node has this id, neither the node nor its children are stored.
        BGraphNode found = Find(node.id);
        if (found != null) {
            found.AddChilds(node.childs);
        }
    }

    public BGraphNode Find(BGraphNode root, int id) {
        if(root == null) {
            return null;
        }

        // The id is marked before the match test, so a cycle leading back to this node is skipped.
        searchedNodes.Add(root.id);
        
        if(root.id == id) {
            return root;
        }

        foreach(BGraphNode node in root.childs) {
            if (!searchedNodes.Contains(node.id)) {
                BGraphNode retNode = Find(node, id);
                if (retNode != null) {
                    return retNode;
                }                    
            }
        }
        return null;
    }


    public BGraphNode Find(int id) {
        searchedNodes.Clear();
        return Find(root, id);
    }

    private void Print(BGraphNode root) {
        if (root == null) {
            return;
        }

        searchedNodes.Add(root.id);

        foreach (BGraphNode node in root.childs) {
            if (!searchedNodes.Contains(node.id)) {
                Print(node);
            }
        }
    }

    public void Print() {
        searchedNodes.Clear();
        Print(root);
    }

}


public class BGraphNode {

	public int id { get; set; }

	public int x { get; set; }

	public int y { get; set; }
	 
	public BGraphNode parent { get; set; }

	public List<BGraphNode> childs { get; set; }

	public BGraphNode() {
		this.childs = new List<BGraphNode> ();
	}

	public static BGraphNode CreateNode( int id,  int x,  int y) {
		BGraphNode node = new BGraphNode ();
		node.id = id;
		node.x = x;
		node.y = y;
		return node;
	}

	public void AddChild(BGraphNode child) {
		this.childs.Add (child);
	}

	public void AddChilds(List<BGraphNode> childs) {
		foreach (BGraphNode child in childs) {
			this.childs.Add (child);
		}
	}

}
