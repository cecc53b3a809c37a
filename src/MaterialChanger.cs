/*
 * Assigns a given material to the meshObj skinned mesh renderer.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour {

    public SkinnedMeshRenderer meshObj;

    public void ChandeMaterial(Material mat)
    {
       meshObj.material = mat;
    }

}
