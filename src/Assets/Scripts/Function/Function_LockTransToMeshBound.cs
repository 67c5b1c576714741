/*
 * Each frame places the target's x at the mesh's x plus its bounds width, keeping y and z; e.g. a
 * mesh at x 2 that is 3 units wide puts the target at x 5.
 */
using UnityEngine;
using MonstaMosh.Entity;
using CalraTec.Entity;

namespace MonstaMosh.Function 
{
	public class Function_LockTransToMeshBound : MonoBehaviour 
	{
		public MeshRenderer 	oMeshRenderer;
		public Transform		oToLock;
		
		void Update () 
		{
			Vector3 vPos;
			
			vPos 	= oToLock.position;
			vPos.x = oMeshRenderer.transform.position.x + oMeshRenderer.bounds.size.x;
			oToLock.position = vPos;
		}
	}
}
