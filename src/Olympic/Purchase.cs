/*
 * Buys the Tst entry tickets that a match series requires, paying with beans when the series has a
 * bean price and otherwise with diamonds. Invoke first rejects fees that need no ticket or have no
 * price, then asks TSDK for the player's item counts. The reply handler compares the owned count
 * with the required count, and the cost with the locally stored balance. If a purchase is needed,
 * an exchange CGI request is sent, and a successful JSON reply updates the local balance and calls
 * onSuccess. Most other outcomes report through onFailure with an Error value.
 */
using Apollo;
using MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Olympic
{
    public static class Purchase
    {
        private const string LOG_PREFIX = "Olympic, Purchase: ";

        public enum PaymentMethod
        {
            Bean,
            Diamond,
        }

        /// <summary>
        /// These are the reasons passed to onFailure; the int? argument carries a server result
        /// code only for ResponseOtherError and ResponseMyBalanceNotEnough.
        /// </summary>
        public enum Error
        {
            Unspecified = 0,

            PuchaseNoNeed,
            PurchaseUnavailable,
            InvalidArgument,
            MiscException,
            MyBalanceNotEnough,
            ResponseException,
            ResponseMyBalanceNotEnough,
            ResponseOtherError,
            RequestFailed,
        }

        public static void Invoke(
            Volatile v,
            Action onSuccess,
            Action<Error, int?> onFailure
        )
        {
            // Fee values come from VolatileProvider, where the bean and diamond prices are already
            // per ticket.
            if (v.Fee.TicketNum == 0)
            {
                onFailure(Error.PuchaseNoNeed, null);
                return;
            }

            if (v.Fee.BeanNum == 0 && v.Fee.DiamondNum == 0)
            {
                onFailure(Error.PurchaseUnavailable, null);
                return;
            }

            // Beans take precedence whenever both prices are set.
            PaymentMethod method = v.Fee.BeanNum > 0
                ? PaymentMethod.Bean
                : PaymentMethod.Diamond;
            int itemId = v.Fee.TicketID;
            long price = method == PaymentMethod.Bean
                ? v.Fee.BeanNum
                : v.Fee.DiamondNum;
            // The handler is registered before the request is sent at the end of Invoke, so the
            // reply cannot arrive before it exists. The second lambda, passed with the limit of 8,
            // reports RequestFailed.
            GameManager.GetTsdkManager().RegisterMessageHandlerWithTimeLimit<RenviNor.T2UMsgResponseItemInfos>(RenviNor.TSDKToUnity.RspGetItemInfo, (int ILen, RenviNor.T2UMsgResponseItemInfos message) =>
            {
                if (message.result != (int)TERetType.TE_SUCC)
                {
                    onFailure(Error.ResponseOtherError, message.result);
                    return;
                }
                int ownedAmount = 0;
                // Only the first count entries of infos are read; a ticket ID not among them
                // leaves ownedAmount at 0.
                for (int i = 0; i < message.count; i++)
                {
                    if (message.infos[i].iD == itemId)
                    {
                        ownedAmount = message.infos[i].count;
                        break;
                    }
                }

                // If the player already owns enough tickets, nothing is bought.
                if (v.Fee.TicketNum <= ownedAmount)
                {
                    onFailure(Error.PuchaseNoNeed, null);
                    return;
                }

                // The full ticket count is bought. Example: a TicketNum of 3 and a per-ticket bean
                // price of 20 give a cost of 60, which is checked against LocalStorage.Coin.
                int shouldSpendAmount = v.Fee.TicketNum;
                long cost = price * shouldSpendAmount;

                try
                {
                    long myAmount;
                    switch (method)
                    {
                        case PaymentMethod.Bean:
                            myAmount = LocalStorage.Coin.Value;
                            break;
                        case PaymentMethod.Diamond:
                            myAmount = LocalStorage.Diamond.Value;
                            break;
                        default:
                            throw new InvalidOperationException();
                    }

                    if (myAmount < cost)
                    {
                        onFailure(Error.MyBalanceNotEnough, null);
                        return;
                    }
                }
                catch (NullReferenceException)
                {
                    // A NullReferenceException while reading the stored balance is reported as
                    // MiscException instead of escaping the handler.
                    onFailure(Error.MiscException, null);
                    return;
                }

                // Posts to the bean or diamond path with the item id and count; the first lambda
                // receives the raw reply body and the second reports a failed request.
                CGIManager.RequestCgi(CGIType.Exchange, UrlPath(method), UrlBody(itemId, shouldSpendAmount), RenviNor.UnityToTSDK.ExchangeItem, RenviNor.TSDKToUnity.RspExchangeItem, (string responseBody) =>
                {
                    try
                    {
                        var dic = (Dictionary<string, object>)Json.Deserialize(responseBody);
                        // MiniJSON parses whole numbers as long, so these casts expect integer
                        // fields; a missing key or a value of another type throws and ends in
                        // ResponseException.
                        long ret = (long)dic["ret"];
                        if (ret == (long)TERetType.TE_SUCC)
                        {
                            switch (method)
                            {
                                case PaymentMethod.Bean:
                                    // The server's remaining balance replaces the local copy
                                    // before onSuccess runs.
                                    LocalStorage.Coin = (long)dic["leftbean"];
                                    break;
                                case PaymentMethod.Diamond:
                                    LocalStorage.Diamond = (long)dic["leftdiamond"];
                                    break;
                            }

                            onSuccess();
                        }
                        else if (ret == (long)TERetType.TE_LOGIN_NO_ACCESSTOKEN ||
                                 ret == (long)TERetType.TE_ACCESSTOKEN_IS_INVALID)
                        {
                            // A missing or invalid access token shows the login alert and calls
                            // neither onSuccess nor onFailure.
                            Alert.ShowLoginTokenExpiredAlert();
                        }
                        else if (ret == (long)TERetType.TE_BUY_BEAN_NO_MONEY ||
                            ret == (long)TERetType.TE_BUY_DIAMOND_NO_MONEY)
                        {
                            onFailure(Error.ResponseMyBalanceNotEnough, (int)ret);
                        }
                        else
                        {
                            onFailure(Error.ResponseOtherError, (int)ret);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LOG_PREFIX + "Response exception: {0}", ex.ToString());
                        onFailure(Error.ResponseException, null);
                    }
                }, () =>
                {
                    onFailure(Error.RequestFailed, null);
                    return;
                }
                );
            }, () =>
            {
                onFailure(Error.RequestFailed, null);
                return;
            }, 8);
            RenviNor.U2TMsgRequestItemInfo message2 = new RenviNor.U2TMsgRequestItemInfo();
            message2.cmdId = (int)RenviNor.UnityToTSDK.GetItemInfo;
            message2.uin = LocalStorage.Uin;
            GameManager.GetTsdkManager().OnRenviNor(message2);
        }

        private static string UrlPath(PaymentMethod method)
        {
            switch (method)
            {
                case PaymentMethod.Bean: return "/cgi-bin/CommonMobileCGI/MobilePay_BuyItemByBean";
                case PaymentMethod.Diamond: return "/cgi-bin/CommonMobileCGI/MobilePay_BuyItemByDiamond";
            }

            // Reached only for a value outside the two enum members.
            throw new InvalidOperationException();
        }

        private static string UrlBody(int itemID, int count)
        {
            // Builds a form-style body from the current account's access token, pf key, pf and pay
            // token, plus the item and count.
            ApolloAccountInfo accessTokenInfo = LoginManager.GetAccountInfo(false);
            return string.Format(
                "openkey={0}&pfkey={1}&pf={2}&paytoken={3}&goodsindex={4}&buycount={5}",
               accessTokenInfo.GetToken(ApolloTokenType.Access).Value, accessTokenInfo.PfKey,
               accessTokenInfo.Pf, Helper.GetPayToken(accessTokenInfo), itemID, count);
        }
    }
}
