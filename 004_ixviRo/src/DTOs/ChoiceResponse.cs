/*
 * Reply to a decision, valid only on status 200 with message "decision accepted" in any letter
 * case.
 */
namespace ixviRo.DTOs
{
    public struct ChoiceResponse : IResponse
    {
        public int Status;
        public string Message;

        bool IResponse.IsValid => this.Status == 200 && this.Message.ToLower().Equals( "decision accepted" );
    }
}
