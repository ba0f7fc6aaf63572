/*
 * Shows one player's entry in a team list with a loading status label; SetData fills the entry and
 * resets the status to not loaded.
 */
using UnityEngine;

public class HKLordTeamPlayerItem : MonoBehaviour {

    public HKPlayerItem playerItem;
    public UILabel labelLoading;
    void Start()
    {

    }

    public void SetData(PlayerItemModel _model)
    {
        playerItem.SetData(_model);
        ChangeLoadingState(false);
    }

    public void ChangeLoadingState(bool loadingDone)
    {
        labelLoading.text = loadingDone ? "[2fdcd6]已完毕[-]" : "[7eadb8]载入中[-]";
    }
}
