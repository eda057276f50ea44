/*
 * Holds state for camera image data: a session reference, a textures-initialized flag, a frame
 * index, two pairs of Y and UV byte buffers, GC pinning handles and a ConnectToEditor reference.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.XR.iOS;

namespace UnityEngine.XR.iOS
{
	public class UnityRemoteVideo : MonoBehaviour
	{
		 
		private UnityARSessionNativeInterface m_Session;
		private bool bTexturesInitialized = false;

		private int currentFrameIndex = 0;
		private byte[] m_textureYBytes;
		private byte[] m_textureUVBytes;
		private byte[] m_textureYBytes2;
		private byte[] m_textureUVBytes2;
		private GCHandle m_pinnedYArray;
		private GCHandle m_pinnedUVArray;
        public ConnectToEditor connectToEditor;

	}
}
