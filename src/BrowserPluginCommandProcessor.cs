/*
 * Turns JSON requests from a browser extension into JSON responses over one password store.
 * ExecuteCommand parses the request, picks a handler by command name and answers through the
 * callback, folding failures into the response's error fields. The handlers read documents and
 * credentials from the store and share one password cache: UnlockDocument fills it when a password
 * checks out, and IsDocumentPasswordProtectedAndNoAccess reads it to decide whether a protected
 * document may be served. Credential payloads pass through Encrypt, whose output depends on
 * EnableEncryption.
 */
using Newtonsoft.Json;
using RoyalDocumentLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorroFen.BrowserExtensions
{
    public class BrowserPluginCommandProcessor
    {
        /// <summary>
        /// Read by Encrypt; while false, payloads are only Base64-encoded.
        /// </summary>
        private bool _encryption;
        private readonly RoyalStore _store;
        /// <summary>
        /// Holds document passwords accepted by UnlockDocument for the lifetime of this processor;
        /// its expiry setting is exposed through PasswordCacheExpiresAfterSeconds.
        /// </summary>
        private readonly PasswordCacheManager _passwordCacheManager = new PasswordCacheManager();

        /// <summary>
        /// A null store is accepted here; every later request then gets a connection error instead
        /// of being dispatched.
        /// </summary>
        public BrowserPluginCommandProcessor(RoyalStore store)
        {
            _store = store;
        }

        /// <summary>
        /// Passes straight through to the shared password cache manager; no value is kept in this
        /// class.
        /// </summary>
        public int PasswordCacheExpiresAfterSeconds
        {
            get => _passwordCacheManager.ExpireAfterSeconds;
            set => _passwordCacheManager.ExpireAfterSeconds = value;
        }

        public bool EnableEncryption
        {
            get => _encryption;
            set => _encryption = value;
        }

        /// <summary>
        /// The callback receives the serialized response, or an empty string if serializing or the
        /// first callback call throws.
        /// </summary>
        public void ExecuteCommand(string jsonRequest, Action<string> callback)
        {
            var response = new BrowserPluginResponse();
            // Starts as success, so a command name that matches none of the branches below returns
            // a success response with no data.
            response.State = ResponseState.ResponseState_Success;

            BrowserPluginRequest request = null;

            try
            {
                request = JsonConvert.DeserializeObject<BrowserPluginRequest>(jsonRequest);
                // Command and RequestId are copied before any check, so error responses still
                // carry them.
                response.Command = request.Command;
                response.RequestId = request.RequestId;
                if (_store == null)
                {
                    response.State = ResponseState.ResponseState_Error;
                    response.ErrorMessage = "Connection with the password file could not be established!";
                }
                else
                {
                    // Throwing here lands in the outer catch, which gives the same generic message
                    // as a failed handler.
                    if (request == null || !request.IsValidRequest)
                    {
                        throw new Exception("Command request was invalid!");
                    }

                    try
                    {
                        // Commands are compared with the enum member names: GetCredentials lists
                        // documents, SaveCredential runs the unlock handler and GenerateCode
                        // returns one credential.
                        if (request.Command == CommandType.GetCredentials.ToString())
                        {
                            GetDocuments(request, response);
                        }
                        else if (request.Command == CommandType.SaveCredential.ToString())
                        {
                            UnlockDocument(request, response);
                        }
                        else if (request.Command == CommandType.GenerateCode.ToString())
                        {
                            GetCredential(request, response);
                        }
                    }
                    catch (Exception ex)
                    {
                        response.State = ResponseState.ResponseState_Error;
                        response.ErrorMessage = "Command could not be processed!";
                        response.ErrorDetails = ex.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                response.State = ResponseState.ResponseState_Error;
                response.ErrorMessage = "Command could not be processed!";
                response.ErrorDetails = ex.ToString();
            }

            try
            {
                // ResponseData from GetDocuments is a deferred LINQ query, so its sorting runs
                // here; an exception at this point yields an empty string rather than an error
                // response.
                var jsonResponse = JsonConvert.SerializeObject(response, Formatting.None);
                callback(jsonResponse);
            }
            catch (Exception)
            {
                callback(String.Empty);
            }
        }

        /// <summary>
        /// Expects a Guid string under CredentialIdKey. Replies with the credential serialized and
        /// passed through Encrypt, keyed by its document's Id, or with an error code when the Id
        /// names no credential or its document is locked.
        /// </summary>
        private void GetCredential(BrowserPluginRequest request, BrowserPluginResponse response)
        {
            object objectValue = null;
            Guid credentialId = Guid.Empty;
            // A missing key and a value that is present but not a Guid string raise different
            // messages.
            if (!request.Arguments.ContainsKey(BrowserPluginConstants.CredentialIdKey))
            {
                throw new ArgumentException("Property was missing!", BrowserPluginConstants.CredentialIdKey);
            }

            if (!request.Arguments.TryGetValue(BrowserPluginConstants.CredentialIdKey, out objectValue) || objectValue as string == null
                || !Guid.TryParse(objectValue as string, out credentialId))
            {
                throw new ArgumentException("Property was invalid!", BrowserPluginConstants.CredentialIdKey);
            }

            var credential = _store.GetRoyalObjectById(credentialId, ObjectScopes.All) as RoyalCredential;
            if (credential == null)
            {
                response.State = ResponseState.ResponseState_Error;
                response.ErrorMessage = "Selected folder was not found.";
                response.ErrorCode = ResponseErrorCode.ResponseErrorCode_InvalidObjectId;
                response.ResponseData = false;
                return;
            }

            // Takes the credential's own Id; IsDocumentPasswordProtectedAndNoAccess resolves it to
            // the owning document.
            if (IsDocumentPasswordProtectedAndNoAccess(credential.Id))
            {
                response.State = ResponseState.ResponseState_Error;
                response.ErrorMessage = "Selected folder is password protected and should be unlocked first.";
                response.ErrorCode = ResponseErrorCode.ResponseErrorCode_DocumentPasswordRequired;
                response.ResponseData = String.Empty;
                return;
            }

            RoyalDocument document = credential.Document;
            // Whether passwords are hidden in the payload comes from the document's lockdown
            // setting.
            string credentialJson = JsonConvert.SerializeObject(credential.GetBrowserCredential(ToolboxHelper.IsLockdownHidePasswordsEnforced(document)), Formatting.None);
            Guid documentId = document.Id;
            string encryptedCredential = Encrypt(credentialJson, documentId.ToString());
            response.ResponseData = encryptedCredential;
        }

        /// <summary>
        /// Base64-encodes the UTF-8 bytes of value; with encryption on, it adds each key
        /// character's code to the matching Base64 character, cycling through the key, and prefixes
        /// "enc:". For example, Base64 char 'Q' (81) with key char '3' (51) gives char 132. The
        /// result has one char per Base64 char, plus the four-char prefix.
        /// </summary>
        private string Encrypt(string value, string key)
        {
            string encodedValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
            if (!EnableEncryption)
            {
                return encodedValue;
            }

            var builder = new StringBuilder();
            int keyIndex = 0;
            int valueIndex = 0;
            while (valueIndex < encodedValue.Length)
            {
                char valueChar = encodedValue[valueIndex];
                // Wraps the key index so a key shorter than the encoded value is reused from its
                // start.
                if (keyIndex >= key.Length)
                {
                    keyIndex = 0;
                }

                char keyChar = key[keyIndex];
                char encryptedChar = (char)(valueChar + keyChar);
                builder.Append(encryptedChar);
                keyIndex += 1;
                valueIndex += 1;
            }

            return String.Concat("enc:", builder.ToString());
        }

        /// <summary>
        /// Checks the password under PasswordKey against the document named by FolderIdKey and
        /// returns the result as a boolean in ResponseData; a correct password is cached so
        /// IsDocumentPasswordProtectedAndNoAccess can find it later.
        /// </summary>
        private void UnlockDocument(BrowserPluginRequest request, BrowserPluginResponse response)
        {
            object objectValue = null;
            Guid documentId = Guid.Empty;
            string password = String.Empty;
            if (!request.Arguments.ContainsKey(BrowserPluginConstants.FolderIdKey))
            {
                throw new ArgumentException("Property was missing!", BrowserPluginConstants.FolderIdKey);
            }

            if (!request.Arguments.ContainsKey(BrowserPluginConstants.PasswordKey))
            {
                throw new ArgumentException("Property was missing!", BrowserPluginConstants.PasswordKey);
            }

            if (!request.Arguments.TryGetValue(BrowserPluginConstants.FolderIdKey, out objectValue) || objectValue as string == null
                || !Guid.TryParse(objectValue as string, out documentId))
            {
                throw new ArgumentException("Property was invalid!", BrowserPluginConstants.FolderIdKey);
            }

            // The key is known to exist from the check above; a non-string value becomes a null
            // password.
            password = request.Arguments[BrowserPluginConstants.PasswordKey] as string;

            var document = _store.GetRoyalObjectById(documentId, ObjectScopes.All) as RoyalDocument;
            if (document == null)
            {
                response.State = ResponseState.ResponseState_Error;
                response.ErrorMessage = "Selected folder was not found.";
                response.ErrorCode = ResponseErrorCode.ResponseErrorCode_InvalidObjectId;
                response.ResponseData = false;
                return;
            }

            // IsDocumentPasswordValid updates the cache itself too, including removing any stored
            // password when this one fails.
            bool isUnlocked = IsDocumentPasswordValid(document, password);
            if (isUnlocked)
            {
                _passwordCacheManager.SetPassword(document.Id, password);
            }

            response.ResponseData = isUnlocked;
        }

        /// <summary>
        /// Lists each non-application document in the store with its credentials and an Unlocked
        /// flag that reflects the password cache.
        /// </summary>
        private void GetDocuments(BrowserPluginRequest request, BrowserPluginResponse response)
        {
            List<RoyalDocument> documents = _store.Documents;
            List<BrowserPluginDocument> browserPluginDocuments = new List<BrowserPluginDocument>();
            foreach (var document in documents)
            {
                if (document.IsApplicationDocument)
                {
                    continue;
                }

                // Documents that have an encryption password but no document password are left out
                // entirely.
                if (String.IsNullOrEmpty(document.Password) && !String.IsNullOrEmpty(document.EncryptionPassword))
                {
                    continue;
                }

                // The cast requires each listed document to be a RoyalFolder; otherwise the
                // InvalidCastException becomes the handler error. Credentials are ordered by name.
                var credentials = ((RoyalFolder)document).GetRoyalObject<RoyalCredential>(ObjectScopes.All)
                     .OrderBy(c => c.Name);

                List<BrowserPluginCredential> browserPluginCredentials = new List<BrowserPluginCredential>();
                foreach (var credential in credentials)
                {
                    // Credentials found among the recycle bin's objects are skipped.
                    if (credential.Document.RecycleBin.GetRoyalObjects(true, ObjectScopes.All).Contains(credential))
                    {
                        continue;
                    }

                    browserPluginCredentials.Add(credential.GetBrowserCredential());
                }

                var browserPluginDocument = document.GetBrowserDocument();
                browserPluginDocument.Credentials = browserPluginCredentials;
                browserPluginDocument.Unlocked = !IsDocumentPasswordProtectedAndNoAccess(document.Id);
                browserPluginDocuments.Add(browserPluginDocument);
            }

            // Unlocked documents come first because false sorts before true, then documents are
            // ordered by name.
            var sortedDocuments = browserPluginDocuments
                 .OrderBy(d => !d.Unlocked)
                 .ThenBy(d => d.Name);

            response.ResponseData = sortedDocuments;
        }

        /// <summary>
        /// Returns true for a document without a password and for a correct password, caching the
        /// password in the latter case; a wrong password clears the cached entry. A null document
        /// gives false.
        /// </summary>
        private bool IsDocumentPasswordValid(RoyalDocument document, string password)
        {
            if (document == null)
            {
                return false;
            }

            if (document.Password.Length <= 0)
            {
                _passwordCacheManager.RemovePassword(document);
                return true;
            }

            if (document.IsPasswordValid(password))
            {
                _passwordCacheManager.SetPassword(document, password);
                return true;
            }

            _passwordCacheManager.RemovePassword(document);
            return false;
        }

        /// <summary>
        /// Resolves the object to its document (itself if it is one) and returns true when the
        /// object is unknown, or when the document has a password and no cached password that still
        /// validates. A document without a password clears its cache entry and counts as
        /// accessible.
        /// </summary>
        private bool IsDocumentPasswordProtectedAndNoAccess(Guid objectId)
        {
            RoyalBase royalObject = _store.GetRoyalObjectById(objectId, ObjectScopes.All);
            if (royalObject == null)
            {
                return true;
            }

            RoyalDocument document = null;
            if (royalObject as RoyalDocument != null)
            {
                document = royalObject as RoyalDocument;
            }
            else
            {
                document = royalObject.Document;
            }

            if (document.Password.Length <= 0)
            {
                _passwordCacheManager.RemovePassword(document);
                return false;
            }

            CachedPassword cachedPassword = _passwordCacheManager.GetPassword(document);
            if (cachedPassword == null)
            {
                return true;
            }

            // The cached password is checked again on each call, so a changed document password
            // makes the document locked again.
            return !document.IsPasswordValid(cachedPassword.SecurePassword.ConvertToUnsecureString());
        }
    }
}
