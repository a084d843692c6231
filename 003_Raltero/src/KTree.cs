/*
 * Keeps a tree of keyed nodes and walks it in pre-order, using a child cursor stored in each node.
 * GetNext advances the current node's cursor. When that node has no more children, it climbs
 * through parent links, advancing each parent's cursor until one yields a child. For a root R with
 * children A and B, and C under A, the walk from R visits R, A, C, B and then returns null. The
 * walk uses up the cursors, so ResetIter must run before walking again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class KTree {
    public KTreeNode root { get; set; }

    public KTree() {
        root = null;
    }

    public KTree( KTreeNode root ) {
        this.root = root;
    }

    public KTreeNode AddChildNodeAt(KTreeNode parentNode, KTreeNode node) {
        return parentNode.AddNode(node);
    }

    public KTreeNode Find(string key) {
        if(root == null) {
            return null;
        }
        return Find(root, key);
    }

    private KTreeNode Find(KTreeNode root, string key) {
        // Pre-order search with no visited check; the first node with an equal key wins.
        if(root.key == key) {
            return root;
        }

        foreach(KTreeNode node in root.childNodes) {
            KTreeNode retNode = Find(node, key);
            if(retNode != null) {
                return retNode;
            }
        }
        return null;
    }

    public void testPrintIter() {
        for(KTreeNode tempIter = root;
                                  tempIter != null;
                                  tempIter = GetNext(tempIter)
           )
        {

        }
    }

    public KTreeNode GetNext(KTreeNode iter) {
        KTreeNode oldIter = iter;
        iter = testPrintIter(iter);
        if(iter == null) {
            iter = GetNextActiveParentNode(oldIter);
        }
        return iter;
    }

    KTreeNode GetNextActiveParentNode(KTreeNode currentParent) {
        // Climbing above the root ends the walk.
        if(currentParent == null) {
            return null;
        }
        KTreeNode nextParent = currentParent.GetNext();
        if(nextParent == null) {
            // Climbing relies on the parent links set by CreateNode; AddNode does not set them.
            return GetNextActiveParentNode(currentParent.parent);
        } else {
            return nextParent;
        }
    }

    private KTreeNode testPrintIter(KTreeNode node) {
        if(node == null) {
            return null;
        } else {
            return node.GetNext();
        }
    }

    public void ResetIter() {
        ResetIter(root);
    }

    private void ResetIter(KTreeNode node) {
        if(node == null) {
            return;
        }

        node.ResetIter();

        foreach(KTreeNode childNode in node.childNodes) {
            ResetIter(childNode);
        }
    }

    public void PrintTree() {
        PrintTree(root);
    }

    private void PrintTree(KTreeNode node) {
        if(node == null) {
            return;
        }

        Debug.Log(" Print Tree " + node.data.ToString());

        for(int i=0 ; i < node.childNodes.Count; i++) {
            PrintTree(node.childNodes[i]);
        }
    }
}

public class KTreeNode {
    /// <summary>
    /// Index of the last child handed out; -1 means none yet.
    /// </summary>
    int _iter = -1;
    public object data { get; set; }
    public string key { get; set; }
    public List<KTreeNode> childNodes;

    public KTreeNode parent { get; set; }

    /* Methods */
    private KTreeNode() {
        childNodes = new List<KTreeNode>();
        this.data = null;
        this.parent = null;
    }

    public KTreeNode AddNode(KTreeNode childNode) {
        this.childNodes.Add(childNode);
        return childNode;
    }

    /// <summary>
    /// The constructor is private, so nodes are created only here.
    /// </summary>
    public static KTreeNode CreateNode(string key, object data, KTreeNode parent) {
        KTreeNode node = new KTreeNode();
        node.key = key;
        node.data = data;
        node.parent = parent;
        return node;
    }

    /// <summary>
    /// Each call moves the cursor on by one. After the last child it keeps returning null until
    /// ResetIter runs.
    /// </summary>
    public KTreeNode GetNext() {
        _iter++;
        if(_iter < childNodes.Count) {
            return childNodes[_iter];
        }
        return null;
    }

    public void ResetIter() {
        _iter = -1;
    }

}
