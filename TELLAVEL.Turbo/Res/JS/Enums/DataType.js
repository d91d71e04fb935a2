// The data types of bindings and validators (the server's ValidationDataType).
var DataType = {String: 0, Integer: 1, Double: 2, Date: 3, Currency: 4, Object: 5};
