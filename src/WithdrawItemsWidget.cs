/*
 * Builds a two-column grid of withdrawal options and keeps one selection among them.
 * setWithdrawItems creates one widget per model and registers itself as each widget's listener.
 * When a usable widget reports a click, the matching widget is highlighted, the others are
 * cleared, and the model is passed on to the outer listener.
 */
using System.Collections.Generic;
using UnityEngine;

public class WithdrawItemsWidget : MonoBehaviour, OnSingleWithdrawItemClickListener
{
    public GameObject gameObjectWithdrawItem;

    public RectTransform rectTransform;

    public int itemWidthWithMargin;

    public int itemHeightWithMargin;

    private OnWithdrawItemClickListener _withdrawItemClickListener;

    private List<WithdrawItemWidget> _widgets;

    private WithdrawItemModel withdrawItemClickedModel;

    public void onWithdrawItemClicked(WithdrawItemModel withdrawItemModel)
    {
        LogUtils.Log("onWithdrawItemClicked in WithdrawItemsWidgets");

        WithdrawItemWidget clickedItemWidget = null;

        withdrawItemClickedModel = withdrawItemModel;

        // Widgets are matched by itemId with Equals. After the loops, the matching widget is
        // selected and every other one is cleared; if no itemId matches, all of them are cleared.
        foreach (WithdrawItemWidget itemWidget in this._widgets)
        {
            if (withdrawItemModel.itemId.Equals(itemWidget.withdrawItemModel.itemId))
            {
                clickedItemWidget = itemWidget;
            }

            foreach (WithdrawItemWidget widget in this._widgets)
            {
                if (widget == clickedItemWidget)
                {
                    widget.setSelected(true);
                }
                else
                {
                    widget.setSelected(false);
                }
            }
        }

        if (_withdrawItemClickListener != null)
        {
            _withdrawItemClickListener.onWithdrawItemClicked(withdrawItemClickedModel);
        }
    }

    public void setWithdrawItemListener(OnWithdrawItemClickListener listener)
    {
        this._withdrawItemClickListener = listener;
    }

    public void setWithdrawItems(List<WithdrawItemModel> withdrawItems)
    {
        // Each call starts a new list, so clicks only match widgets from the latest call.
        this._widgets = new List<WithdrawItemWidget>();

        // Top-left pivots on both the container and the items let positions grow rightward and
        // downward from the top-left corner.
        rectTransform.pivot = new Vector2(0, 1);
        for (int i = 0; i < withdrawItems.Count; i++)
        {
            WithdrawItemModel model = withdrawItems[i];
            WithdrawItemWidget itemWidget = GameObject.Instantiate(this.gameObjectWithdrawItem)
                .GetComponent<WithdrawItemWidget>();
            //UI Position

            itemWidget.setModel(model);

            itemWidget.rectTransform.SetParent(this.rectTransform);
            itemWidget.rectTransform.pivot = new Vector2(0, 1);

            itemWidget.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            itemWidget.setOnSingleWithdrawItemClickListener(this);
            float xPosition = 0;
            float yPosition = 0;

            // Index i goes to column i % 2 and row i / 2; for example, i = 3 sits at
            // (itemWidthWithMargin, −itemHeightWithMargin).
            xPosition = i % 2 == 0 ? 0 : itemWidthWithMargin;
            yPosition = (i / 2) * itemHeightWithMargin;

            itemWidget.rectTransform.localPosition = new Vector3(xPosition, -yPosition, 0.0f);

            itemWidget.enabled = true;
            this._widgets.Add(itemWidget);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
