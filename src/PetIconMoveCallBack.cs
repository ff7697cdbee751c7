using UnityEngine;

/// <summary>
/// Sits on each pet icon of the pet screen. When the icon's move-and-scale tween ends, iTween calls
/// OnPetIconMoveComplete with the HaloShower that PetUIMgr made for that move, which gives the
/// icon its halo back if the icon ended in the centre.
/// </summary>
public class PetIconMoveCallBack : MonoBehaviour
{
    /// <summary>
    /// The halo ("bg") of one moved icon, hidden during the move, and whether to show it again.
    /// </summary>
    public class HaloShower
    {
        private GameObject halo;
        private bool show;

        public HaloShower(GameObject halo, bool show)
        {
            this.halo = halo;
            this.show = show;
        }

        public void Show()
        {
            if (show && halo != null)
            {
                halo.SetActive(true);
            }
        }
    }

    void OnPetIconMoveComplete(object param)
    {
        HaloShower shower = param as HaloShower;
        if (shower != null)
        {
            shower.Show();
        }
    }
}
