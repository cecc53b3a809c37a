using UnityEngine;

// A point in front of the player that carries a build object until it is placed.
public class Creator : MonoBehaviour
{
    public GameObject obj;
    public ItemType objtype;

    // Takes the new object to place, dropping one not yet placed.
    public void UpdateObj2(GameObject go)
    {
        if (obj != null && obj != go) Destroy(obj);
        obj = go;
    }

    void Update()
    {
        if (obj != null) obj.transform.position = transform.position;
    }

    // btnCreator
    public void Place()
    {
        if (obj == null) return;
        GameController.Instance.ConsumeItem(objtype);
        obj = null;
        HideButtons();
    }

    // btnCancel
    public void Cancel()
    {
        Destroy(obj);
        obj = null;
        HideButtons();
    }

    private void HideButtons()
    {
        GameController gc = GameController.Instance;
        gc.btnCreator.transform.localScale = Vector3.zero;
        gc.btnCancel.transform.localScale = Vector3.zero;
        gc.Slider.transform.localScale = Vector3.zero;
        gc.Sliderhigh.transform.localScale = Vector3.zero;
    }
}
