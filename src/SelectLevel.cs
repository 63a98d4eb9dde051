/*
 * Category screen: when a category is chosen, it slides out and opens the level panel for that
 * category.
 */
using UnityEngine;

public class SelectLevel : GEAnim {
    public PanelLevel _panelLevel;   

	void Start () {
		Velveria.GDAdsManager.Instance.ShowBanner();
        SoundUtils.Select();
	}
	
	public void Select(int levelCategory)
    {
        this.MoveOut(eGUIMove.SelfAndChildren);
        this._panelLevel.Show(levelCategory);
	}
}
