/*
 * Handles dropping a hero head from the scroll list onto the formation. A drop on an open slot
 * places the hero and sends it to the server. A drop on a locked slot or on the fire-out target
 * returns the head to the list. Any other target falls through to the base drag handling.
 */
using UnityEngine;
using LitJson;

public class HeroHeadDrag : UIDragDropItem
{

    public HeroFormationList scroll;
    public HeroFireOutPanel firePanel;

    protected override void OnDragDropRelease(GameObject surface)
    {
        if ((surface != null) && (surface.transform.parent != null))
        {
            HeroInfoItem toItem = surface.transform.parent.GetComponentInParent<HeroInfoItem>();
            HeroHeadItem fromItem = base.gameObject.GetComponent<HeroHeadItem>();
            // The slot's earlier hero goes back to the list; the pos sent is the index that
            // HeroInfoItem.show(pos, Lock) stored in the slot.
            if ((toItem != null) && !toItem.isLock)
            {
                HeroInfo old = toItem.info;
                toItem.show(fromItem.info, false);
                if (old != null)
                {
                    scroll.addItem(old, true);
                    scroll.Reposition();
                }

                //协议
                JsonData send = new JsonData();
                send["pos"] = toItem.index;
                send["pid"] = fromItem.info.pid;
                fromItem.Socket.Send(CMD.RoleTeam_sethero, send);

                // Each handled case destroys the dragged object and returns, so the base release
                // never runs for it.
                DestroyImmediate(base.gameObject);
                return;
            }
            else if ((toItem != null) && toItem.isLock)
            {
                scroll.addItem(fromItem.info, true);
                scroll.Reposition();
                DestroyImmediate(base.gameObject);
                return;
            }
            else if (surface.name == "fireOut")
            {
                firePanel.show(fromItem.info);
                scroll.addItem(fromItem.info, true);
                scroll.Reposition();
                DestroyImmediate(base.gameObject);
                return;
            }
        }
        base.OnDragDropRelease(surface);
    }
}
