/*
 * The card-detail reply: the success flag from BaseResponseModel plus one card's details.
 */
using System.Collections.Generic;
using Elvirix.Models;

namespace Elvirix.Model
{
    public class MyCardDetailResponseModel : BaseResponseModel
    {
        public CardDetail Card { get; set; }
    }

    public class CardDetail
    {
        public string CardPinEnc { get; set; }
        /// <summary>
        /// Null when the reply has no such list, so callers must check before iterating.
        /// </summary>
        public List<Stamp2bal> Stamp2Bal { get; set; }
    }
}
