/*
 * Derives feature switches from a product number: Free enables message, document and chat; Message
 * enables message and chat; Document enables only document; Chat and ChatMedia enable only chat;
 * any other value enables none.
 */
using System;

namespace Security.Library
{
    [Serializable]
    public class Features
    {
        private int _product;

        public Features(int product)
        {
            _product = product;
        }

        public bool HasMessage => _product == (int)ProductEnum.Free || _product == (int)ProductEnum.Message;

        public bool HasDocument => _product == (int)ProductEnum.Free || _product == (int)ProductEnum.Document;

        public bool HasChat => _product == (int)ProductEnum.Free || _product == (int)ProductEnum.Message || _product == (int)ProductEnum.Chat || _product == (int)ProductEnum.ChatMedia;
    }
}
