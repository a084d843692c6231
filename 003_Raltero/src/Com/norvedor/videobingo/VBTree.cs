/*
 * Builds a general tree in which each node holds a string key, a value, a child list and a parent
 * link. It offers recursive pre-order walks, key search and logging. Each node also carries a
 * forward-only cursor, so testPrintIter can walk the tree without a stack: it moves down through
 * children and climbs through parent links when a node has none left.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo {
    public class K_aryTree<T> {
        public K_aryTreeNode<T> root { get; set; }
        public K_aryTree() {
            root = null;
        }
        public K_aryTree(K_aryTreeNode<T> root) {
            this.root = root;
        }

        public K_aryTreeNode<T> AddChildNodeAt(K_aryTreeNode<T> parentNode, K_aryTreeNode<T> node) {
            return parentNode.AddNode(node);
        }

        /// <summary>
        /// Pre-order walk: yields the node, then each child's subtree in list order. For root R
        /// with children A and B, where A has child C, the order is R, A, C, B.
        /// </summary>
        public IEnumerable<K_aryTreeNode<T>> GetNext(K_aryTreeNode<T> node) {
            yield return node;
            foreach (K_aryTreeNode<T> item in node.childNodes) {
                foreach (K_aryTreeNode<T> childItem in GetNext(item)) {
                    yield return childItem;
                }
            }
        }
    
        public K_aryTreeNode<T> Find(string key) {
            if(root == null) {
                return null;
            }
            return Find(root, key);
        }

        /// <summary>
        /// The search is depth-first, so when keys repeat, the first match in pre-order wins; it
        /// returns null when nothing matches.
        /// </summary>
        K_aryTreeNode<T> Find(K_aryTreeNode<T> root, string key) {
            if (root.key == key) {
                return root;
            }
            foreach (K_aryTreeNode<T> node in root.childNodes) {
                var item = Find(node, key);
                if(item != null)
                {
                    return item;
                }
            }
            return null;
        }

        public void PrintTree() {
            PrintTree(root); 
        }

        /// <summary>
        /// Each node's cursor only moves forward and is never reset, so a second pass over the same
        /// nodes finds their children already used.
        /// </summary>
        public void testPrintIter() {
            K_aryTreeNode<T> next = root;
            while (next != null) {
                next = testGetNext(next);
            }
        }


        public K_aryTreeNode<T> testGetNext(K_aryTreeNode<T> iter) {
            K_aryTreeNode<T> currentParent = iter;
            iter = testPrintIter(iter); 
            if (iter == null){ 
                iter = GetNextActiveParentNode(currentParent);
            }
            return iter;
        }

        /// <summary>
        /// Asks the node for its next unvisited child. If it has none, it climbs to the parent and
        /// asks again, and a null parent ends the walk. For root R with children A and B, once A
        /// comes up empty the climb reaches R, which returns B.
        /// </summary>
        K_aryTreeNode<T> GetNextActiveParentNode(K_aryTreeNode<T> currentParent) {
            if(currentParent == null)
            {
                return null;
            }
            K_aryTreeNode<T> parent = currentParent.GetNext();
            if(parent == null)
            {
                return GetNextActiveParentNode(currentParent.parent);
            }
            return parent;
        }

        K_aryTreeNode<T> testPrintIter(K_aryTreeNode<T> node) {
            if (node != null) { 
                return node.GetNext();
            }
            return null;
        }
        void PrintTree(K_aryTreeNode<T> node) {
            if (node == null) {
                return;
            }
            Debug.Log(" Print Tree " + node.data);
            for (int i = 0; i < node.childNodes.Count; i++) {
                PrintTree(node.childNodes[i]);
            }
        }
    }

    public class K_aryTreeNode<T> {
        public IList<K_aryTreeNode<T>> childNodes;
        public T data { get; set; }
        public string key { get; set; }
        public K_aryTreeNode<T> parent { get; set; }

        public K_aryTreeNode<T> GetNext() {
            iter++;
            if (iter < childNodes.Count) {
                return childNodes[iter];
            }
            return null;
        }

        /// <summary>
        /// The constructor is private, so nodes can only be made through CreateNode.
        /// </summary>
        K_aryTreeNode() {
            childNodes = new List<K_aryTreeNode<T>>();
            data = default(T);
            parent = null;
        }
        /// <summary>
        /// This does not set the child's parent. That link comes only from CreateNode, and the
        /// climb in GetNextActiveParentNode depends on it.
        /// </summary>
        public K_aryTreeNode<T> AddNode(K_aryTreeNode<T> childNode) {
            childNodes.Add(childNode);
            return childNode;
        }

        public static K_aryTreeNode<T> CreateNode(string key, T data, K_aryTreeNode<T> parent) {
            var sample = new K_aryTreeNode<T>();
            sample.key = key;
            sample.data = data;
            sample.parent = parent;
            return sample;
        }
        int iter = -1;
    }
}
