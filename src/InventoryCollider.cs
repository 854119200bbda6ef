/*
 * Each frame the mouse stays over its collider, passes its object name to
 * InventoryHandler.SetActiveCol.
 */
using UnityEngine;

public class InventoryCollider : MonoBehaviour
{
    InventoryHandler handler;

    void Start()
    {
        handler = FindObjectOfType<InventoryHandler>();
    }

    private void OnMouseOver()
    {
        handler.SetActiveCol(gameObject.name);
    }
}
