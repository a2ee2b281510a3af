using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
using System.Reflection;

namespace Zalveria.Math.Single.Controls
{
	/// <summary>
	/// Serializer for Collection data types such as vectors, matrixes, formulas, words.
	/// Does not serialize collection type directly.  Instead it gets the serializer
	/// for the type contained in the collection and serializes the contents of the
	/// collection itself and then inserts that in place.
	/// </summary>
	public class ZalveriaCollectionSerializer : CodeDomSerializer
	{
		/// <summary>
		/// Serialization.   Implementation returns a separate CodeDom statement for
		/// each item in the collection.  <paramref name="manager"/> is the serialization
		/// manager.   <paramref name="value"/> should be a List or Hashtable.
		/// </summary>
		public override object Serialize(IDesignerSerializationManager manager, object value) 
		{
			// The standard output comes first. Item statements are appended after it, so they run
			// once the collection expression is set up.
			CodeStatementCollection codeStatements = (CodeStatementCollection)base.Serialize(manager, value);
			// These comment markers enclose the item statements in the generated designer code.
			codeStatements.Add(new CodeCommentStatement("------>>"));

            // Serialize the collection into a CodeExpression.
			CodeExpression codeExpression = this.SerializeToExpression(manager, value);

			// Without a collection expression, only the two markers are added.
			if (codeExpression != null)
			{
				// Items are addressed by position, so the value must implement IList.
				IList list = (IList)value;					
                for(int index = 0; index < list.Count; index++)
				{
                    Object item = list[index];

					// Now query this type for a serializer so that we can handle its individual elements.
					CodeDomSerializer itemSerializer = (CodeDomSerializer)manager.GetSerializer(item.GetType(), 
						typeof(CodeDomSerializer));

					CodeExpression itemExpression = codeExpression;
					// Tells the item serializer that its target is collection[index], so its
					// statements assign through that indexer.
					ExpressionContext exContext = new ExpressionContext(
						new CodeIndexerExpression(itemExpression, 
						new CodePrimitiveExpression(index)), item.GetType(), value, item);
					
					manager.Context.Push(exContext);
					object statement = null;
					try 
					{
						statement = itemSerializer.Serialize(manager, item);
					} 
					finally 
					{
						// Popping in finally keeps the context stack balanced even when an item
						// serializer throws.
						manager.Context.Pop();
					}
			
					// Results that are not statement collections are dropped.
					CodeStatementCollection itemStatement = statement as CodeStatementCollection;
					if (itemStatement != null) 
					{
						codeStatements.AddRange(itemStatement);
					}
				}
			}

            codeStatements.Add(new CodeCommentStatement("<<------"));
			return codeStatements;
        }
	}

	/// <summary>
	/// Serializer for whole control.  Reflects thru the properties of the
	/// control and tries to serialize them one by one.   Some properties we
	/// want to let the standard serializers handle.  These are marked with
	/// our ZalveriaSerializableList attribute.  For them, we just reflect thru
	/// their public properties and fill them up just like the real serializer
	/// will when replaying the code.
	/// </summary>
	public class ZalveriaControlSerializer : CodeDomSerializer
	{
		/// <summary>
		/// Checks the <paramref name="obj"/>object to see if <paramref name="name"/> 
		/// is has the ZalveriaSerializableList attribute on it.   Returns true if that attribute is present.
		/// </summary>
		private bool isPropertyCollection(string name, Type obj)
		{
			// First use reflection to get the array of public properties.
			PropertyInfo[] infos = obj.GetProperties();
			foreach(PropertyInfo info in infos)
			{
				// Both the name and the marker attribute must match; the attribute may be
				// inherited.
				if (info.Name == name && info.GetCustomAttributes(typeof(ZalveriaSerializableListAttribute), true).Length > 0) 
					return true;
			}
			return false;
		}
		
        /// <summary>
        /// Changes any instances of serializing a collection using 'Array' to using an Indexer.
        /// The serializer for collections returns separate add statements for each item in the collection.
        /// It uses the old-style CodeDom that doesn't understand collections, so it uses arrays instead.
        /// This method changes those array indexers to be collection indexers.
        ///
        /// This method will be called when deserializing when all of our
        /// collection depedent counterparts are gone.  It takes a CodeAssignStatement
        /// which is the statment assigning the collection (as an array, of course)
        /// to the collection itself and changes into a indexer reference.  This
        /// statement is modified in place.
        /// </summary>
        private void fixCollectionAssignment(CodeAssignStatement cas, System.Type obj)
		{
			CodeExpression item1  = cas.Left;
			CodeExpression lastitem = null;
			CodeExpression last2item = null;

			// Walks from the assigned expression toward its root until it reaches a property
			// carrying the marker. A variable reference or an unknown node ends the walk and
			// leaves the statement as it is.
			while (!( (item1 is CodePropertyReferenceExpression) && isPropertyCollection(((CodePropertyReferenceExpression)item1).PropertyName, obj)))
			{
				last2item = lastitem;
				lastitem = item1;
				if (item1 is CodePropertyReferenceExpression)
					item1 = ((CodePropertyReferenceExpression)item1).TargetObject;
				else if (item1 is CodeIndexerExpression)
					item1 = ((CodeIndexerExpression)item1).TargetObject;
				else if (item1 is CodeFieldReferenceExpression)
					item1 = ((CodeFieldReferenceExpression)item1).TargetObject;
				else if (item1 is CodeArrayIndexerExpression)
					item1 = ((CodeArrayIndexerExpression)item1).TargetObject;
				else if (item1 is CodeVariableReferenceExpression)
					return;
				else
					return;
			}

			// Matches Marked[i].Prop = ..., where Marked[i] is an array indexer. That indexer is
			// replaced by a collection indexer with the same first index. Any further indices are
			// not carried over.
			if (lastitem is CodeArrayIndexerExpression && last2item != null && last2item is CodePropertyReferenceExpression)
			{
				CodePropertyReferenceExpression cpre = (CodePropertyReferenceExpression) last2item;
				// a bit of a hack for now.   Didn't seem to be one CodeDom way to swap these to be honest.
				cpre.TargetObject = new CodeIndexerExpression(((CodeArrayIndexerExpression)lastitem).TargetObject, 
					((CodeArrayIndexerExpression)lastitem).Indices[0]);
			}       
		}
		
		#region Serialization
		/// <summary>
		/// Gets the CodeDom serializer for the object, queries that serializer to get the
		/// CodeDom statements for the object and returns them.
		/// </summary>
		public override object Serialize(IDesignerSerializationManager manager, Object value)
		{
			// Get the base serializer for this type.
			CodeDomSerializer serializer = manager.GetSerializer(value.GetType().BaseType, 
				typeof(CodeDomSerializer)) as CodeDomSerializer;
 
			// And ask that serializer to serialize the object.
			object result = serializer.Serialize(manager, value);
			// The base type's serializer does all the work; its statements are returned unchanged.
			CodeStatementCollection stmts = result as CodeStatementCollection;

			return stmts;
		}
		#endregion

		#region Deserialization
		/// <summary>
		/// Deserializes the codedom elements into an instance of the control or object type.
		/// After deserializing the "default" stuff (which will handle the needed
		/// initialization statements) we then loop through the statements and
		/// make the collection modficiation to our assignment statements.
		/// </summary>
		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
        {
			// Handle our non-collections as normal.
			CodeStatementCollection stmts = codeObject as CodeStatementCollection;
			object instance = null;

			// Loop through all statements in the collection.
			if (stmts != null)
			{
				foreach (CodeStatement st in stmts)
				{
					// if instance is not yet created then we havent seen the init component statement,
					if (instance == null)
					{
						// Statements are passed here until one yields the instance. Only the
						// statements after that one get the collection fix.
						instance = this.DeserializeStatementToInstance(manager, st);
					}
					else 
					{
						// All other statements will be handled normally.
						if (st is CodeAssignStatement)
							fixCollectionAssignment((CodeAssignStatement) st, instance.GetType());
						// The fix edits the statement in place before it is deserialized, so the
						// rewritten form also stays in the code model.
						this.DeserializeStatement(manager, st);
					}
				}
			}

			return instance;
        }

		#endregion
	}
}
