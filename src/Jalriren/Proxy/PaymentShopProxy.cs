/*
 * Purchase requests. Buy and BuyAP replace App.core.playerVO with the server's player before
 * reporting success, LoadPowerItems lists items, and PreparePayment hands the raw response to its
 * caller.
 */
using Jalriren.Core;
using Jalriren.VO;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Jalriren.Proxy
{
    public class PaymentShopProxy : ProxyBase
    {
        public void Buy(int shopCode, int paymentType, int num, Action<PaymentShopVO> onSuccess, Action onError)
        {
            var form = new WWWForm();
            form.AddField("shop_code", shopCode);
            form.AddField("payment_type", paymentType);
            form.AddField("num", num);
            Post("/shop/buy", form, json =>
            {
                // The player is stored first so onSuccess sees the post-purchase state.
                App.core.playerVO = To<PlayerVO>(json["player"]);
                onSuccess(To<PaymentShopVO>(json["payment_shop"]));
            }, onError);
        }

        public void BuyAP(Action onSuccess, Action onError)
        {
            Post("/shop/buy_ap", null, json =>
            {
                App.core.playerVO = To<PlayerVO>(json["player"]);
                onSuccess();
            }, onError);
        }

        public void LoadPowerItems(Action<List<PowerItemVO>> onLoaded)
        {
            // There is no error callback, so on failure only the dialog appears and onLoaded never
            // runs.
            Post("/payment/power_items", null, json => onLoaded(To<List<PowerItemVO>>(json["power_items"])));
        }

        public void PreparePayment(int code, int ageType, Action<JsonData> onResult)
        {
            var form = new WWWForm();
            form.AddField("code", code);
            form.AddField("age_type", ageType);
            Post("/payment/prepare", form, onResult);
        }
    }
}
