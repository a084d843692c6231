/*
 * Finds a path of walkable cells on a grid, from a start cell to any cell whose y index is 0. Init
 * builds a BGraph with one node per grid element and links each node to its in-bounds left, top,
 * bottom and right neighbours. FindPath then walks the graph depth-first, using the map to decide
 * which cells may be entered. Cells are identified by ids, converted to and from x and y through
 * Utility with a row width of COLUMN. Init must set the map before FindPath or IsWalkable is
 * called.
 */
using System.Collections.Generic;
using UnityEngine;
using com.norvedor.videobingo;

public class GraphPathFinder
{
    /// <summary>
    /// Width used for every id-to-index conversion; it must match how the ids were made.
    /// </summary>
    private const int COLUMN = 5;

    private int[,] _map;
    private BGraph _graph;

    List<int> searchedNodes = new List<int>();

    private GraphPathFinder()
    {
        
    }

    public static GraphPathFinder GetInstance()
    {
        return new GraphPathFinder();
    }

    public int[,] map {
        get { return _map; }
        set { _map = value; }
    }

    public void Init( int[,] map, List<ICustomGridElement> nodes)
    {
        this.map = map;
        _graph = new BGraph();
        // Reverses the caller's list in place before building.
        nodes.Reverse();
        foreach(ICustomGridElement node in nodes)
        {
            // find the node in the graph else create a new node
            BGraphNode graphNode = AddNodeToGraph(node);

            // get the adjacent nodes from this node
            foreach (int adjChild in GetAdjacentNodeIds(graphNode.x, graphNode.y))
            {
                
                // Neighbours not yet in the graph become detached nodes, linked only as children
                // of this node.
                BGraphNode nodeInGraph = _graph.Find(adjChild);
                if(nodeInGraph == null)
                {
                    //create new temp node
                    nodeInGraph = BGraphNode.CreateNode(adjChild ,  Utility.XIndexFromId (adjChild , COLUMN) , Utility.YIndexFromId (adjChild , COLUMN));
                }
                graphNode.AddChild(nodeInGraph);
            }
        }
    }

    /// <summary>
    /// Seek the path to the goal root node. added node to the list when it traversed down
    /// </summary>
    /// <param name="root">Root.</param>
    private bool Seek(BGraphNode root, int yIndex, ref List <int> retList, ref List<int> ignoreList)
    {
        // searchedNodes is shared across the whole recursion, and only the wrapper Seek clears it.
        searchedNodes.Add(root.id);
        retList.Add(root.id); 

        // Succeeds as soon as the current cell's y index equals the target, leaving the path from
        // the start to here in retList.
        if(Utility.YIndexFromId(root.id, COLUMN) == yIndex )
        {
            return true;
        }

        foreach (BGraphNode node in root.childs)
        {
            if (!searchedNodes.Contains(node.id))
            {
                if(IsWalkable(Utility.XIndexFromId(node.id, COLUMN), Utility.YIndexFromId(node.id, COLUMN)))
                {
                    if(Seek(node, yIndex, ref retList, ref ignoreList))
                    {
                        return true;
                    }
                }
            }
        }

        // Dead end: this id stays in retList but is also recorded in ignoreList, so FindPath can
        // drop it later.
        foreach(int id in retList) {
            if(id == root.id) {
                ignoreList.Add(id);
            }
        }

        return false;
    }

    private void Seek (BGraphNode node, ref List<int> retList, ref List<int> ignoreList)
    {
        searchedNodes.Clear();
        Seek(node , 0 , ref retList, ref ignoreList);
        
    }


    public bool IsWalkable(int x, int y)
    {
        // Only a map value of exactly 1 counts as walkable.
        if (map[x, y] != 1) {
            return false;
        }
        return true;
    }
    
    public List<int> FindPath(int startX, int startY) {
        List<int> pathList = new List<int>();
        List<int> ignoreList = new List<int>();

        int startId = Utility.IndexToId(startX, startY, COLUMN);
        // if the shape is not placeable, then return empty path
        if (IsWalkable(startX, startY)) {
            Seek(_graph.Find(startId), ref pathList, ref ignoreList);
            // The last id shows whether the goal row was reached; if not, no path is returned.
            // Example: retList [a, b, c, d], with c a dead end and d in row 0, becomes [a, b, d].
            if(Utility.YIndexFromId(pathList[pathList.Count - 1], COLUMN ) != 0) {
                pathList.Clear();
            } else {
                pathList.RemoveAll(p => ignoreList.Contains(p));
            }
        }
        return pathList;
    }



    // search graph with x,y if found then return that node else 
    // create a new graph node and return the node
    private BGraphNode AddNodeToGraph(ICustomGridElement node)
    {
        BGraphNode graphNode = _graph.Find(node.id);
        if(graphNode == null)
        {
            //create new temp node
            graphNode = BGraphNode.CreateNode(node.id , Utility.XIndexFromId (node.id , COLUMN) , Utility.YIndexFromId (node.id , COLUMN));
            _graph.Add(graphNode);
        }

        return graphNode;
    }
    


    // method to get list of adjacent node ids 
    // return those node ids that are within the bounds ignore ids that are out of range
    // 5 x 5 grid format
    private bool IsWithinBounds (int tileX, int tileY) {
        return tileX >= 0 && tileX < map.GetLength(0) && tileY >= 0 && tileY < map.GetLength(1);
    }

    /// <summary>
    /// rowIndex is the map's first index and colIndex its second, matching IsWalkable and
    /// IsWithinBounds.
    /// </summary>
    private List<int> GetAdjacentNodeIds (int rowIndex, int colIndex) {
        List<int> idList = new List<int>();
        if (IsWithinBounds(rowIndex, colIndex - 1)) { // left
            idList.Add(Utility.IndexToId(rowIndex, colIndex - 1, COLUMN));
        }
        if (IsWithinBounds(rowIndex - 1, colIndex)) { // top
            idList.Add(Utility.IndexToId(rowIndex - 1, colIndex, COLUMN));
        }
        if (IsWithinBounds(rowIndex + 1, colIndex)) { // bottom
            idList.Add(Utility.IndexToId(rowIndex + 1, colIndex, COLUMN));
        }
        if (IsWithinBounds(rowIndex, colIndex + 1)) { // right
           idList.Add(Utility.IndexToId(rowIndex, colIndex + 1, COLUMN));
        }
        return idList;
    }


}
