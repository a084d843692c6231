/*
 * Immutable data for a map node's tooltip: a name, a status, a collectibles requirement and a
 * marker position. The setters are private, so the values are fixed once a constructor has run.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
    public class NodeTooltipVO
    {
        public string nodeName
        {
            get; private set;
        }
        public string nodeStatus
        {
            get; private set;
        }
        public string collectiblesReq
        {
            get; private set;
        }
        public Vector3 markerPos
        {
            get; private set;
        }

        /// <summary>
        /// Each of the four constructors fills the values it takes. Any string not passed becomes
        /// empty, and a marker position not passed becomes Vector3.zero.
        /// </summary>
        public NodeTooltipVO(string nodeStatus)
        {
            nodeName = "";
            this.nodeStatus = nodeStatus;
            collectiblesReq = "";
            markerPos = Vector3.zero;
        }

        public NodeTooltipVO(string nodeStatus, Vector3 markerPos)
        {
            nodeName = "";
            this.nodeStatus = nodeStatus;
            collectiblesReq = "";
            this.markerPos = markerPos;
        }

        public NodeTooltipVO(string nodeName, string nodeStatus, string collectiblesReq)
        {
            this.nodeName = nodeName;
            this.nodeStatus = nodeStatus;
            this.collectiblesReq = collectiblesReq;
            markerPos = Vector3.zero;
        }

        /// <summary>
        /// This is the only constructor that sets all four values.
        /// </summary>
        public NodeTooltipVO(string nodeName, string nodeStatus, string collectiblesReq, Vector3 markerPos)
        {
            this.nodeName = nodeName;
            this.nodeStatus = nodeStatus;
            this.collectiblesReq = collectiblesReq;
            this.markerPos = markerPos;
        }
    }
}
