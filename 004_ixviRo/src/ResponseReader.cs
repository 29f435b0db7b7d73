/*
 * Turns an HTTP reply into a typed result or a thrown error. GetResultAsync reads the body,
 * optionally saves it to a file, and on a success status returns the deserialized T when its
 * IsValid holds. Otherwise it tries the body first as T's own error fields, then as each IError
 * type in the assembly. It throws the exception of a matching KnownError, or calveMexBadRequest
 * with the message. When nothing yields a message, it throws calveMexUnexpectedResponse carrying
 * the raw body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using ixviRo.DTOs;
using Newtonsoft.Json;

namespace ixviRo
{
    internal static class ResponseReader
    {
        public static async Task<T> GetResultAsync<T>( HttpResponseMessage response, string pathSaveJson = "" ) where T : IResponse
        {
            var str = await response.Content.ReadAsStringAsync();
            // Saving is best effort: any write failure is swallowed, so the reply is still read.
            if (!string.IsNullOrWhiteSpace(pathSaveJson))
            {
                try
                {
                    System.IO.File.WriteAllText(pathSaveJson, str);
                }
                catch
                {

                }
            }
            if ( response.IsSuccessStatusCode )
            {
                T result = default( T );
                try
                {
                    // A deserialization failure is swallowed and leaves result at default(T).
                    result = JsonConvert.DeserializeObject<T>( str );
                }
                catch { }
                if ( result.IsValid )
                {
                    return result;
                }
                else if ( result is IError && !string.IsNullOrEmpty( ( result as IError ).ErrorMessage ) )
                {
                    // SingleOrDefault would throw if two entries matched; the two known messages
                    // differ, so at most one can.
                    var knownError = KnownErrors.SingleOrDefault( known => known.Equals( result as IError ) );
                    if (knownError != null)
                    {
                        throw knownError.Exception;
                    }
                    else
                    {
                        throw new calveMexBadRequest( ( result as IError ).ErrorMessage );
                    }
                }
            }
            // Reached on a non-success status, or on success when T is invalid and carries no
            // error text. Types come in whatever order GetTypes returns, and the first one that
            // yields a non-empty message decides the exception.
            foreach ( var type in Assembly.GetExecutingAssembly().GetTypes().Where( t => typeof( IError ).IsAssignableFrom( t ) ) )
            {
                IError errRes;
                try
                {
                    errRes = JsonConvert.DeserializeObject( str, type ) as IError;
                    // Reading both properties inside the try runs getters that can throw, such as
                    // int.Parse in HttpErrorResponse or FirstOrDefault over a missing list. When
                    // one throws, that type is skipped instead of aborting the search.
                    var x = errRes.ErrorCode;
                    var y = errRes.ErrorMessage;
                }
                catch { continue; }
                if ( !string.IsNullOrEmpty( errRes.ErrorMessage ) )
                {
                    var knownError = KnownErrors.SingleOrDefault( known => known.Equals( errRes ) );
                    if ( knownError != null)
                    {
                        throw knownError.Exception;
                    }
                    else
                    {
                        throw new calveMexBadRequest( errRes.ErrorMessage );
                    }
                }
            }
            throw new calveMexUnexpectedResponse( str );
        }

        /// <summary>
        /// Messages mapped to dedicated exceptions; the same exception instances are thrown on
        /// every match.
        /// </summary>
        private static readonly IEnumerable<KnownError> KnownErrors = new List<KnownError> {
            KnownError.NotAcceptable,
            KnownError.InvoiceNotFound
        };

        internal class KnownError
        {
            public static readonly KnownError NotAcceptable = new KnownError( "Not Acceptable", new calveMexNotAcceptable() );
            public static readonly KnownError InvoiceNotFound = new KnownError("Cannot retrieve information", new calveMexInvoiceNotFound() );
            public readonly string ErrorMessage;
            public readonly calveMexError Exception;
            private KnownError( string message, calveMexError exception )
            {
                this.ErrorMessage = message;
                this.Exception = exception;
            }

            /// <summary>
            /// Case-insensitive whole-message comparison: "NOT ACCEPTABLE" matches NotAcceptable,
            /// but "Not Acceptable." does not. Callers pass only errors whose message is non-empty.
            /// </summary>
            public bool Equals( IError err ) { return this.ErrorMessage.ToLower().Equals( err.ErrorMessage.ToLower() ); }
        }

    }
}
