/*
 * The my-cards reply, with the card list nested three levels deep.
 */
using System.Collections.Generic;

namespace Elvirix.Models
{
    public class CardResponseModel : BaseResponseModel
    {
        public bool HasCard { get; set; }
        /// <summary>
        /// Reaching the card list goes through Card, then Mycard, then CardData, and each step can
        /// be null.
        /// </summary>
        public MyCardsModel Card { get; set; }
    }

    public class MyCardsModel
    {
        public MyCardListModel Mycard { get; set; }
    }

    public class MyCardListModel
    {
        public List<CardData> CardData { get; set; }
    }
}
