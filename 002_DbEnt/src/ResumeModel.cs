/*
 * Gives each resume an ObjectId Id, generated fresh whenever an instance is constructed.
 */
using MongoDB.Bson;

namespace DbEnt
{
   public class ResumeModel:ResumeBaseModel
    {
         ObjectId _Id;
         public ObjectId Id
         {
             get { return _Id; }
             set { _Id = value; }
         }


         public ResumeModel() : base()
       {
           Id = ObjectId.GenerateNewId();
       }
    }
}
