/*
 * A check shown before a store action. Each Open asks a new product of two numbers, a wrong answer
 * brings a new question, and a right one closes the view, then buys or restores according to
 * validationType.
 */
using Game.Core;
using Game.Main.Controller;
using Game.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.View
{
    /// <summary>
    /// 家长验证：答对乘法题后购买（类型1）或恢复购买（类型2），答错换一题
    /// </summary>
    public class ValidationView : BaseView
    {
        private SceneController clr;
        /// <summary>
        /// Set by the caller before Open. With any value other than 1 or 2, a right answer closes
        /// the view and starts no store action.
        /// </summary>
        public int validationType;
        private int answer;

        public ValidationView(SceneController clr) : base("prefabs/ui/validationview", UIManager.Instance.uiLayer)
        {
            viewName = "ValidationView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            GetChild("BtnConfirm").GetComponent<Button>().onClick.AddListener(OnBtnConfirmClick);
            GetChild("BtnClose").GetComponent<Button>().onClick.AddListener(() => clr.OCValidationView(false));
        }

        public override void Open()
        {
            base.Open();
            NewQuestion();
        }

        private void NewQuestion()
        {
            // Random.Range with ints excludes its upper bound, so a and b run from 2 to 9 and
            // answers from 4 to 81.
            int a = Random.Range(2, 10);
            int b = Random.Range(2, 10);
            answer = a * b;
            GetChild("TxtQuestion").GetComponent<Text>().text = a + " x " + b + " = ?";
            GetChild("InputAnswer").GetComponent<InputField>().text = string.Empty;
        }

        private void OnBtnConfirmClick()
        {
            string text = GetChild("InputAnswer").GetComponent<InputField>().text.Trim();
            // Empty input is ignored and the same question stays.
            if (text.Length == 0) return;
            // The answer is compared as text: " 12 " matches 12 after Trim, but "012" does not.
            if (text != answer.ToString())
            {
                NewQuestion();
                return;
            }
            // The view closes before the store call; the result comes back through
            // PURCHASING_RESULT.
            clr.OCValidationView(false);
            if (validationType == 1) PurchasingManager.Instance.BuyUnlockAll();
            else if (validationType == 2) PurchasingManager.Instance.RestoreUnlockAll();
        }
    }
}
