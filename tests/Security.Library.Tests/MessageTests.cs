/*
 * Round-trips signed, encrypted messages through Security.Library. It covers a document stream
 * from DocumentFactory, the step-by-step MessageToSend and MessageReceived pipeline for each
 * header version, a document re-shared to a second recipient, and chat text and media. Each test
 * logs in as the user who must open the message before decrypting it, and switches to Bob before
 * Bob's copy is read. Verification is also tried on a changed body, a wrong source and a wrong
 * recipient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Security.Library.Tests
{
    public class MessageTests
    {
        private static readonly byte[] Body = Encoding.UTF8.GetBytes("message body");

        /// <summary>Hands out at most 4 bytes a Read, as a file or network stream may.</summary>
        private sealed class TrickleStream : MemoryStream
        {
            public TrickleStream(byte[] buffer) : base(buffer) { }

            /// <summary>
            /// Capping each Read at 4 bytes makes the 12-byte body arrive in three reads, so
            /// CryptStream must keep reading until Read returns 0 rather than trust a single call.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 4));
        }

        [Fact]
        public void L3_MessageSignEncryptExportImportDecryptVerify()
        {
            Session.LoginAs(Session.Alice);
            var alice = Session.Alice.Certificate;
            // Alice is both sender and only recipient, so her own login opens the result.
            var cipher = new DocumentFactory(alice).CryptStream(new TrickleStream(Body), alice, out var header, false);

            // The receiving side is filled in this order: header, cipher and sender. Then the key
            // is imported for alice1, the body decrypted and the signature verified against it.
            using (var received = new MessageReceived(Util.CryptoParameters))
            {
                received.SecurityHeaderContents = header;
                received.MessageEncrypted = cipher;
                received.SourceSignature = alice;
                received.ImportSymmetricKey("alice1", 0);
                received.Decrypt();
                received.VerifySign();
                Assert.Equal(Body, received.MessageFormated);

                // A changed body no longer matches the signature.
                received.MessageFormated[0] ^= 1;
                Assert.Equal("ERR_0004", Assert.Throws<ApplicationException>(() => received.VerifySign()).Message);
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void L6_EachHeaderVersionRoundTrips(int version)
        {
            Session.LoginAs(Session.Alice);
            var alice = Session.Alice.Certificate;
            byte[] header, cipher;
            // The sender's steps run in this order: set up the header, sign the body, make a
            // symmetric key, encrypt the body with it, and export the key into the header. The
            // header and cipher are copied out before the using block disposes the sender.
            using (var sent = new MessageToSend(Util.CryptoParameters))
            {
                sent.MessageFormated = Body;
                sent.SecurityHeader.HeaderVersion = version;
                sent.SourceEntity = alice;
                sent.AddDestination(alice);
                sent.InitializeHeader();
                sent.Sign(0);
                sent.CreateSymmetricKey();
                sent.Encrypt();
                sent.ExportSymmetricKey();
                header = sent.SecurityHeaderContents;
                cipher = sent.MessageEncrypted;
            }

            // HeaderFacade must read the version, source and destinations from the raw header
            // bytes.
            var facade = new HeaderFacade { HeaderContents = header };
            Assert.Equal(version, facade.HeaderVersion);
            Assert.Equal("alice1", facade.Source);
            Assert.Equal(new[] { "alice1" }, facade.Destinations);

            using (var received = new MessageReceived(Util.CryptoParameters))
            {
                received.SecurityHeaderContents = header;
                received.MessageEncrypted = cipher;
                received.ImportSymmetricKey("alice1", 0);
                received.Decrypt();
                // Here the sender's certificate is passed to VerifySign instead of being set as
                // SourceSignature.
                received.VerifySign(alice);
                Assert.Equal(Body, received.MessageFormated);
            }
        }

        [Fact]
        public void L4_DocumentForRecipientsThenResharedToAnother()
        {
            Session.LoginAs(Session.Alice);
            var alice = Session.Alice.Certificate;
            var bob = Session.Bob.Certificate;
            DocumentUploadMetadata upload;
            using (var factory = new DocumentFactory(alice) { Content = new MemoryStream(Body) })
            {
                factory.Initialize("alice1", DateTime.UtcNow);
                // The document is made for Alice only, from a stream over Body.
                upload = factory.Create("a.txt", "", "docs", new List<Certificate> { alice }, false);
            }

            var document = new DocumentStruct { SecurityHeader = upload.SecurityHeader, Content = upload.MessageEncrypted, Receiver = "alice1" };
            // The two-argument calls below take the source first and the recipient second, as
            // their error messages show.
            document.DecryptMessage(alice);
            Assert.Equal(Body, ((MemoryStream)document.GetMessageContent()).ToArray());

            // Bob is not in the header, so he can't open it; nor is it taken as sent by him.
            Assert.Equal("Error_DestinyCertificatNotEqual", Assert.Throws<ApplicationException>(() => document.DecryptMessage(alice, bob)).Message);
            Assert.Equal("Error_SourceCertificatNotEqual", Assert.Throws<ApplicationException>(() => document.DecryptMessage(bob, alice)).Message);

            // Re-sharing wraps the received key and signature for Bob; the body stays as it is.
            document.DecryptHeader();
            var headerForBob = new Resharer(alice).Reshare(new List<Certificate> { bob }, document.SecurityHeaderReceived);
            // Bob's copy is opened under Bob's login, with Alice still checked as its source.
            Session.LoginAs(Session.Bob);
            var forBob = new DocumentStruct { SecurityHeader = headerForBob, Content = upload.MessageEncrypted };
            forBob.DecryptMessage(alice, bob);
            Assert.Equal(Body, ((MemoryStream)forBob.GetMessageContent()).ToArray());
        }

        [Fact]
        public void L5_ChatMessageAndFullyEncryptedMedia()
        {
            Session.LoginAs(Session.Alice);
            var alice = Session.Alice.Certificate;
            // The time has whole seconds, so ComposedOn can be compared exactly after the round
            // trip.
            var composedOn = new DateTime(2024, 3, 5, 14, 7, 9);
            var factory = new ChatFactory(alice);
            factory.Initialize("alice1", composedOn);

            var chat = new ChatStruct();
            chat.ParseMessage(factory.EncryptChatMessage("hello", new List<Certificate> { alice }, "group1"));
            Assert.Equal("hello", chat.DecryptChat(alice));
            Assert.Equal(composedOn, chat.ComposedOn);

            var media = new ChatStruct();
            // EncryptChatMedia returns text, and ParseMedia reads its UTF-8 bytes, with the same
            // flag given to both calls.
            media.ParseMedia(Encoding.UTF8.GetBytes(factory.EncryptChatMedia(MessageContentType.Png, Body, "m1", new List<Certificate> { alice }, true)), true);
            Assert.Equal(MessageContentType.Png, media.ContentType);
            Assert.Equal(Body, media.DecryptChatAsByteArray(alice));
        }

        /// <summary>
        /// Derives from DocumentFactory only so the test can call CryptSecurityHeader on an
        /// existing received header.
        /// </summary>
        private sealed class Resharer : DocumentFactory
        {
            public Resharer(Certificate source) : base(source)
            {
            }

            public byte[] Reshare(List<Certificate> destinations, SecurityHeaderReceived received) => CryptSecurityHeader(destinations, received);
        }
    }
}
