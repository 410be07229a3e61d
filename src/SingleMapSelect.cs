using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// A map button. Start shows its MapCtrl's icon; AddMap makes that MapCtrl the GameCtrl's selected
/// map, moves the map cursor onto this button and plays clip 0.
/// </summary>
public class SingleMapSelect : MonoBehaviour
{
    public GameCtrl GameController;
    public MapCtrl TheMapCtrl;
    public Image icon;

    void Start()
    {
        GetIcon();
    }

    public void GetIcon()
    {
        if (TheMapCtrl != null)
        {
            icon.sprite = TheMapCtrl.icon;
        }  
    }

	public void AddMap()
	{
		if (GameController != null)
		{
			// Assigned even when TheMapCtrl is null, which clears the selection.
			GameController.SelectedMapCtrl = TheMapCtrl;
		}

		if(GameController != null && GameController.MapGuangBiao != null)
        {
			GameController.MapGuangBiao.position = new Vector2(this.transform.position.x, this.transform.position.y);
		}
		
		if (GameController != null && GameController.GameCtrlAdClip[0] != null)
		{
			GameController.PlayAudioClip(0);
		}
	}
}
