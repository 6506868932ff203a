/*
 * Handles a sale dialog whose label counts down MyGameData.currentSaleTime as hh:mm:ss on every
 * frame. Exit closes it. Buy starts billing for the item at coinSkus index 12 and closes at once.
 */
using UnityEngine;

public class UI_sales : BaseDialog {

    public UILabel daojishi;
    public Transform exit;
    public Transform buy;

    public static UI_sales instance = null;
    public static bool preOpen = false;

	void Awake()
	{

	}

    void Start()
    {
        // Set in Start, so instance stays null until the dialog has been active for its first
        // Start.
        instance = this;

        UIEventListener.Get(exit.gameObject).onClick = exitClick;
        exit.gameObject.AddComponent<UI_ButtonPress>();

        UIEventListener.Get(buy.gameObject).onClick = buyClick;
        buy.gameObject.AddComponent<UI_ButtonPress>();
    }

    private void exitClick(GameObject go)
    {
        closeScale(0.3f);
    }

    private void buyClick(GameObject go)
    {
        buyItems();
    }

    public void buyItems()
    {
        Platform.Billing(Platform.coinSkus[12]);
        // Closes without waiting for the billing result.
        closeScale(0.3f);
    }

    public override void closeScale(float time)
    {
        BeforeClose();
        isOpen = false;
        TweenScale scale = TweenScale.Begin(gameObject, time * 0.7f, Vector3.zero);
        scale.SetOnFinished(new EventDelegate.Callback(() =>
        {
            gameObject.SetActiveRecursively(false);
        }));

        AfterClose();

    }
    void Update()
    {
        int totalTime = (int)MyGameData.currentSaleTime;
        // For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as "01:02:05".
        int hour = totalTime / 3600;
        int min = (totalTime - hour * 3600) / 60;
        int second = totalTime - hour * 3600 - min * 60;
        daojishi.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, second);
    }

    protected override void BeforeClose()
    {

    }

    protected override void AfterClose()
    {

    }
}
