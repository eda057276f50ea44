/*
 * Inspector settings for a hit test: the transform to move, the layers to test against and a
 * maximum ray distance.
 */
using UnityEngine;

namespace UnityEngine.XR.iOS
{
    public class EditorHitTest : MonoBehaviour
	{
		public Transform m_HitTransform;
        public LayerMask collisionLayerMask;
        public float maxRayDistance = 30.0f;
	}
}
