/*
 * Shows a fixed rules popup for the alliance shop: the constructor fills the title and four rule
 * labels from localised keys and starts hidden, and a click on the dark background hides it again.
 */
using UnityEngine;

public class AllianceShopRule : UiComponent {
    public AllianceShopRule(Transform trans)
       : base(trans) {
        Transform BackGround = GetChild("Bg-black");
        UILabel title = GetElement<UILabel>("Bg_pop/Lbl-title");
        UIEventListener.Get(BackGround.gameObject).onClick = ClickBg;
        UILabel Rule_1 = GetElement<UILabel>("Lbl_1");
        UILabel Rule_2 = GetElement<UILabel>("Lbl_2");
        UILabel Rule_3 = GetElement<UILabel>("Lbl_3");
        UILabel Rule_4 = GetElement<UILabel>("Lbl_4");

        title.text = I18N.T("union_116");
        Rule_1.text = I18N.T("union_shop_ruledescription1");
        Rule_2.text = I18N.T("union_shop_ruledescription2");
        Rule_3.text = I18N.T("union_shop_ruledescription3");
        Rule_4.text = I18N.T("union_shop_ruledescription4");
        Hide();
    }

    void ClickBg(GameObject go) {
        Hide();
    }
}
